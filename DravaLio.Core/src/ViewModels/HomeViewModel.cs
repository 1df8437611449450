/*
 * Backs the home screen with a set of menu commands and a profile load that decides whether the
 * receipts entry is shown. Each menu command publishes a ShowTabMessage through the messenger
 * naming one MenuTab, so the tab switch is carried out by whoever handles that message. OnCreate
 * starts the profile load through RunInAsync. The load reads the profile from the repository only
 * when ViewState holds none yet, and the profile's CanSubmitReceipts value then sets
 * MenuReceiptsVisible.
 */
namespace DravaLio.Core.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using DataAccess;
    using DataAccess.Entities;
    using Enumerations;
    using Galnolio.MvvmCross.Logger;
    using MvvmCross.Core.Navigation;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Location;
    using MvvmCross.Plugins.Messenger;
    using Services;
    using IO.Swagger.Client;
    using IO.Swagger.Model;
    using MvvmCross.Platform.Exceptions;
    using Newtonsoft.Json;
    using Models;
    using System.Windows.Input;

    public class HomeViewModel : DravaLioBaseViewModel
    {
        #region Fields

        private IMvxMessenger messenger;

        private IProfileRepository profileRepository;

        /// <summary>
        /// Starts false, so the receipts entry stays hidden until a loaded profile allows it.
        /// </summary>
        private bool menuReceiptsVisible;

        #endregion

        #region Constructors

        public HomeViewModel(
            IMvxNavigationService navigationService,
            IMvxMessenger messenger,
            IProfileRepository profileRepository)
            : base(navigationService)
        {
            this.messenger = messenger;
            this.profileRepository = profileRepository;
        }

        #endregion

        #region Properties

        public bool MenuReceiptsVisible
        {
            get
            {
                return this.menuReceiptsVisible;
            }

            set
            {
                // Returning early on an equal value means a repeated write raises no
                // PropertyChanged.
                if (this.menuReceiptsVisible == value)
                {
                    return;
                }

                this.menuReceiptsVisible = value;
                this.RaisePropertyChanged("MenuReceiptsVisible");
            }
        }

        private ICommand intranetCommand;
        public ICommand IntranetCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so every read
                // returns the same instance.
                return this.intranetCommand = this.intranetCommand ?? new MvxCommand(() =>
                {
                    this.messenger.Publish<ShowTabMessage>(new ShowTabMessage(this, MenuTab.MenuIntranetNews));
                });
            }
        }

        private ICommand menuReceiptsCommand;
        public ICommand MenuReceiptsCommand
        {
            get
            {
                return this.menuReceiptsCommand = this.menuReceiptsCommand ?? new MvxCommand(() =>
                {
                    this.messenger.Publish<ShowTabMessage>(new ShowTabMessage(this, MenuTab.MenuReceipts));
                });
            }
        }

        private ICommand menuAppCatalogCommand;
        public ICommand MenuAppCatalogCommand
        {
            get
            {
                return this.menuAppCatalogCommand = this.menuAppCatalogCommand ?? new MvxCommand(() =>
                {
                    this.messenger.Publish<ShowTabMessage>(new ShowTabMessage(this, MenuTab.MenuAppCatalog));
                });
            }
        }

        private ICommand menuContactCommand;
        public ICommand MenuContactCommand
        {
            get
            {
                return this.menuContactCommand = this.menuContactCommand ?? new MvxCommand(() =>
                {
                    this.messenger.Publish<ShowTabMessage>(new ShowTabMessage(this, MenuTab.MenuContact));
                });
            }
        }

        private ICommand menuUserProfileCommand;
        public ICommand MenuUserProfileCommand
        {
            get
            {
                return this.menuUserProfileCommand = this.menuUserProfileCommand ?? new MvxCommand(() =>
                {
                    this.messenger.Publish<ShowTabMessage>(new ShowTabMessage(this, MenuTab.MenuUserProfile));
                });
            }
        }
        #endregion

        #region Life cycle

        public override void OnCreate()
        {
            base.OnCreate();

            // RunInAsync lets OnCreate return before the profile arrives, and MenuReceiptsVisible
            // updates later through its binding.
            RunInAsync(this.LoadProfile);
        }

        #endregion

        #region Private Methods

        private async Task LoadProfile()
        {
            this.ProgressView.Show();
            try
            {
                // A profile already stored in ViewState is reused, so only the first load that
                // finds it empty calls the repository.
                if (this.ViewState.UserProfile == null)
                {
                    this.ViewState.UserProfile = await this.profileRepository.GetProfile();
                }

                // When the repository returns no profile, MenuReceiptsVisible keeps its previous
                // value.
                if (this.ViewState.UserProfile != null)
                {
                    // Only a value equal to true shows the receipts entry, and any other value
                    // hides it.
                    this.MenuReceiptsVisible = this.ViewState.UserProfile.CanSubmitReceipts == true;
                }
            }
            catch (ApiException ex)
            {
                // LoadProfile itself is passed as the retry action, and the returned flag decides
                // whether the generic API handler still runs.
                bool needToHandle = await HandleApiException(ex, null, LoadProfile);
                if (needToHandle)
                {
                    ApiExceptionHandler(ex);
                }
            }
            catch (Exception ex)
            {
                this.ExceptionHandler(ex);
            }

            // Hide comes after both catch blocks, so the progress view closes after a success and
            // after a caught exception alike.
            this.ProgressView.Hide();
        }
        #endregion
    }
}
