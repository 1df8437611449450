/*
 * Shows the operational disturbances list, newest breakdown first, and offers commands to open
 * one, refresh, call the service desk after a phone permission check, and start a new offline
 * report. OnCreate checks profile access and then loads disturbances behind one progress view. A
 * RefreshDisturbanceListMessage only sets a flag, and the next OnResume turns that flag into a
 * pull-to-refresh style reload. DestroyScreenCommand removes the message subscription that
 * OnCreate made.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLio.Core.Messages;
using DravaLio.Core.Models;
using DravaLio.Core.Services;
using DravaLio.DataAccess;
using IO.Swagger.Client;
using IO.Swagger.Model;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace DravaLio.Core.ViewModels
{
    public class ContactViewModel : DravaLioBaseViewModel
    {

        private readonly IDisturbanceRepository disturbanceRepository;
        private readonly IProfileRepository profileRepository;
        private readonly ICallServiceDesk callServiceDesk;
        private readonly IMvxMessenger messenger;

        private MvxSubscriptionToken refreshDisturbancesMsgSubscriptionToken;
        /// <summary>
        /// Set by the message handler and cleared by OnResume, so any number of messages between
        /// two resumes lead to a single refresh.
        /// </summary>
        private bool shouldRefreshDisturbances;

        private ObservableCollection<ContactDisturbanceCell> contactDisturbances;
        private string messageIsIssueOpen;
        private bool isRefreshingVisible;
        private ProfileAccessModel profileAccess;

        private ICommand selectedIssueCommand;
        private ICommand refreshCommand;
        private ICommand callServiceDeskCommand;
        private ICommand createOfflineOdCommand;
        private ICommand destroyScreenCommand;

        public ObservableCollection<ContactDisturbanceCell> ContactDisturbances
        {
            get { return contactDisturbances; }
            set
            {
                if (Equals(contactDisturbances, value))
                    return;

                contactDisturbances = value;
                RaisePropertyChanged(() => ContactDisturbances);
            }
        }

        public string MessageIsIssueOpen
        {
            get { return messageIsIssueOpen; }
            set
            {
                if (string.Equals(messageIsIssueOpen, value, StringComparison.InvariantCulture))
                    return;

                messageIsIssueOpen = value;
                RaisePropertyChanged(() => MessageIsIssueOpen);
            }
        }

        public bool IsRefreshingVisible
        {
            get { return isRefreshingVisible; }
            set
            {
                if (isRefreshingVisible == value)
                    return;

                isRefreshingVisible = value;
                RaisePropertyChanged(() => IsRefreshingVisible);
            }
        }

        public ProfileAccessModel ProfileAccess
        {
            get { return profileAccess; }
            set
            {
                if (Equals(profileAccess, value))
                    return;

                profileAccess = value;
                RaisePropertyChanged(() => ProfileAccess);
            }
        }

        public ICommand SelectedIssueCommand
        {
            get
            {
                // Needs a non-null cell whose Model.Id and Model.ListItemId both hold values;
                // Value on an empty nullable throws InvalidOperationException.
                return selectedIssueCommand ?? (selectedIssueCommand = new MvxCommand<ContactDisturbanceCell>(disturbanceCell =>
                {
                    ShowViewModel<OperationalDisturbancesViewModel>(new { id = disturbanceCell.Model.Id.Value, listItemId = disturbanceCell.Model.ListItemId.Value });
                }));
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand ?? (refreshCommand = new MvxCommand(() =>
                {
                    RunInAsync(RefreshDisturbances);
                }));
            }
        }

        public ICommand CallServiceDeskCommand
        {
            get
            {
                return callServiceDeskCommand ?? (callServiceDeskCommand = new MvxCommand(OnCallServiceDesk));
            }
        }

        public ICommand CreateOfflineOdCommand
        {
            get
            {
                return createOfflineOdCommand ?? (createOfflineOdCommand = new MvxCommand(() =>
                {
                    ShowViewModel<NewOfflineOdViewModel>();
                }));
            }
        }

        public ICommand DestroyScreenCommand
        {
            get
            {
                return destroyScreenCommand ?? (destroyScreenCommand = new MvxCommand(() =>
                {
                    // Unsubscribes only when a token was stored and the messenger still has
                    // subscribers for this message type.
                    if (messenger.HasSubscriptionsFor<RefreshDisturbanceListMessage>() && refreshDisturbancesMsgSubscriptionToken != null)
                        messenger.Unsubscribe<RefreshDisturbanceListMessage>(refreshDisturbancesMsgSubscriptionToken);
                }));
            }
        }

        public ContactViewModel(IMvxNavigationService navigationService, IMvxMessenger messenger, ICallServiceDesk callServiceDesk, IDisturbanceRepository disturbanceRepository, IProfileRepository profileRepository): base(navigationService)
        {
            this.messenger = messenger;
            this.callServiceDesk = callServiceDesk;
            this.disturbanceRepository = disturbanceRepository;
            this.profileRepository = profileRepository;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // The token is kept in a field so DestroyScreenCommand can unsubscribe later. The
            // handler does no loading itself; the reload waits until the screen resumes.
            refreshDisturbancesMsgSubscriptionToken = messenger.Subscribe<RefreshDisturbanceListMessage>(message =>
            {
                shouldRefreshDisturbances = true;
            });

            RunInAsync(LoadData);
        }

        public override void OnResume()
        {
            base.OnResume();

            if (shouldRefreshDisturbances)
            {
                // The flag is cleared before the refresh starts, so a message that arrives during
                // the refresh sets it again for the next resume.
                shouldRefreshDisturbances = false;
                RunInAsync(RefreshDisturbances);
            }
        }

        #region Private Methods
        private async Task LoadData()
        {
            // Profile access is awaited before disturbances are fetched; both run under the same
            // progress view.
            ProgressView.Show();
            await CheckAccessToOfflineOD();
            await LoadDisturbances();
            ProgressView.Hide();
        }

        private async Task RefreshDisturbances()
        {
            // Nulling the collection makes LoadDisturbances build a new empty one, so a refresh
            // replaces the list instead of adding to it. The refresh shows IsRefreshingVisible
            // rather than ProgressView.
            IsRefreshingVisible = true;
            ContactDisturbances = null;
            await LoadDisturbances();
            IsRefreshingVisible = false;
        }

        private async Task LoadDisturbances()
        {
            try
            {
                // Only a null or empty collection is replaced. When it already holds items,
                // fetched items are appended to it; for example, 3 existing cells and 3 fetched
                // disturbances give 6 cells.
                if (ContactDisturbances == null || ContactDisturbances.Count == 0)
                {
                    ContactDisturbances = new ObservableCollection<ContactDisturbanceCell>();

                }
                var response = await disturbanceRepository.GetDisturbances();
                // A null or empty response adds nothing; after a refresh this leaves the new empty
                // collection in place.
                if (response != null && response.Count > 0)
                {
                    // Soter from bigest to smalest date
                    var sorted = response.OrderByDescending((x) => x.BreakdownStart).ToList();

                    RunOnMainThread(() =>
                    {
                        // The bound collection is changed on the main thread, one Add per
                        // disturbance in the sorted order.
                        foreach (var disturbance in sorted)
                        {
                            ContactDisturbances.Add(new ContactDisturbanceCell(disturbance, Translator));
                        }
                    });
                }
            }
            catch (ApiException apiEx)
            {
                // The lambda lets HandleApiException re-run this load. ApiExceptionHandler runs
                // only when HandleApiException returns true.
                if (await HandleApiException(apiEx, null, () => LoadDisturbances()))
                {
                    ApiExceptionHandler(apiEx);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        private async Task CheckAccessToOfflineOD()
        {
            try
            {
                // If the call throws, ProfileAccess keeps its previous value, which is null on the
                // first load.
                ProfileAccess = await profileRepository.GetProfileAccess();
            }
            catch (ApiException apiEx)
            {
                if (await HandleApiException(apiEx, null, () => CheckAccessToOfflineOD()))
                {
                    ApiExceptionHandler(apiEx);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }

        /// <summary>
        /// async void because MvxCommand takes a plain Action. The service desk is called only when
        /// the permission check returns true.
        /// </summary>
        private async void OnCallServiceDesk()
        {
            if(await CheckPhonePermission())
                callServiceDesk.CallServiceDesk("+ 45 00000000", Translator);
        }

        private async Task<bool> CheckPhonePermission()
        {
            // Asks for the phone permission only when it is not granted yet. Traced: Denied, then
            // a request that returns Granted gives true; a request that returns Denied gives
            // false; a result without a Phone entry also gives true.
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);

            if (status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                if (results.ContainsKey(Permission.Phone) && results[Permission.Phone] != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
    }
}
