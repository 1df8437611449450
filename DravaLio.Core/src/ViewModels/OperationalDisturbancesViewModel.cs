/*
 * Shows one operational disturbance and lets the user open a push message screen. It can also open
 * an edit screen, when the user may modify the disturbance and its list item id equals
 * OFFLINE_DISTURBANCE. Init stores the disturbance id and list item id. OnCreate loads the details
 * and then the user's access flag, under one progress indicator. OnResume copies in any values
 * left in ViewState.DetailsModel. The setters of values that the commands pass on also raise
 * change events for SendCommand or EditCommand.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

using DravaLio.Core.Extensions;
using DravaLio.DataAccess;

using IO.Swagger.Client;

using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace DravaLio.Core.ViewModels
{
    public class OperationalDisturbancesViewModel : DravaLioBaseViewModel
    {
        private readonly IDisturbanceRepository disturbanceRepository;
        private readonly IProfileRepository profileRepository;
        private int id;
        private int listItemId;
        private string title;
        private string description;
        private string workaround;
        private string status;
        private bool accessToModify;
        private bool isEditVisible;

        private ICommand sendCommand;
        private ICommand editCommand;

        /// <summary>
        /// The listItemId value that, together with access rights, makes the edit button visible.
        /// </summary>
        private const int OFFLINE_DISTURBANCE = -1;

        public string Title 
        {
            get
            {
                return title;
            }

            set
            {
                if(string.Equals(this.title, value))
                {
                    return;
                }

                this.title = value;
                // Title is sent by both commands, so both are announced as changed along with
                // Title.
                this.RaisePropertyChanged("SendCommand");
                this.RaisePropertyChanged("EditCommand");
                this.RaisePropertyChanged("Title");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                if (string.Equals(this.description, value))
                {
                    return;
                }

                this.description = value;
                this.RaisePropertyChanged("EditCommand");
                this.RaisePropertyChanged("Description");
            }
        }

        public string Workaround
        {
            get
            {
                return workaround;
            }

            set
            {
                if (string.Equals(this.workaround, value))
                {
                    return;
                }

                this.workaround = value;
                this.RaisePropertyChanged("EditCommand");
                this.RaisePropertyChanged("Workaround");
            }
        }

        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                if (string.Equals(this.status, value))
                {
                    return;
                }

                this.status = value;
                this.RaisePropertyChanged("EditCommand");
                this.RaisePropertyChanged("Status");
            }
        }

        public bool AccessToModify
        {
            get
            {
                return accessToModify;
            }

            set
            {
                if (accessToModify == value)
                {
                    return;
                }

                accessToModify = value;
                this.RaisePropertyChanged("AccessToModify");
            }
        }

        public bool IsEditVisible
        {
            get
            {
                return isEditVisible;
            }

            set
            {
                if (isEditVisible == value)
                {
                    return;
                }

                isEditVisible = value;
                this.RaisePropertyChanged("IsEditVisible");
            }
        }

        public ICommand SendCommand
        {
            get
            {
                // Created once and cached. OnSend reads the current id, list item id and Title
                // when the command executes, not when it is built.
                this.sendCommand = this.sendCommand ?? new MvxCommand(() =>
                {
                    this.OnSend();
                });

                return this.sendCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                this.editCommand = this.editCommand ?? new MvxCommand(() =>
                {
                    this.OnEdit();
                });

                return this.editCommand;
            }
        }

        /// <summary>
        /// Private; read by the commands and the loaders. A new value also announces SendCommand
        /// and EditCommand.
        /// </summary>
        private int Id
        {
            get
            {
                return this.id;
            }

            set
            {
                if (this.id == value)
                {
                    return;
                }

                this.id = value;
                this.RaisePropertyChanged("SendCommand");
                this.RaisePropertyChanged("EditCommand");
                this.RaisePropertyChanged("id");
            }
        }

        private int ListItemId
        {
            get
            {
                return this.listItemId;
            }

            set
            {
                if (this.listItemId == value)
                {
                    return;
                }

                this.listItemId = value;
                this.RaisePropertyChanged("SendCommand");
                this.RaisePropertyChanged("listItemId");
            }
        }

        public OperationalDisturbancesViewModel(IMvxNavigationService navigationService, IDisturbanceRepository disturbanceRepository, IProfileRepository profileRepository)
            : base(navigationService)
        {
            this.disturbanceRepository = disturbanceRepository;
            this.profileRepository = profileRepository;
        }

        /// <summary>
        /// Goes through the private properties, so the command change events fire before any load.
        /// </summary>
        public void Init(int id, int listItemId)
        {
            this.Id = id;
            this.ListItemId = listItemId;
        }

        public override void OnCreate()
        {
            base.OnCreate();

            this.RunInAsync(this.LoadContent);
        }

        /// <summary>
        /// Values in ViewState.DetailsModel overwrite the loaded ones. The model is then cleared,
        /// so each hand-over is applied only once.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (this.ViewState.DetailsModel != null)
            {
                this.Title = this.ViewState.DetailsModel.Title;
                this.Description = this.ViewState.DetailsModel.Description;
                this.Workaround = this.ViewState.DetailsModel.Workaround;
                this.Status = this.ViewState.DetailsModel.Status;
                this.ViewState.DetailsModel = null;
            }
        }

        private void OnSend()
        {
            // The anonymous property names match the parameters of PushMessageViewModel.Init (id,
            // listItemId and title), which is how the values reach that screen.
            this.ShowViewModel<PushMessageViewModel>(new { id = this.id, listItemId = listItemId, title = this.Title });
        }

        private void OnEdit()
        {
            // The values are passed as they stand now, including any taken over in an earlier
            // OnResume.
            this.ShowViewModel<NewOfflineOdViewModel>(new { id = this.id, title = this.Title, description = this.Description, workaround = this.Workaround, status = this.Status });
        }

        private async Task LoadContent()
        {
            this.ProgressView.Show();
            // LoadDetails runs first because it can replace ListItemId with the server's value,
            // which CheckAccessToOfflineOD then compares with OFFLINE_DISTURBANCE.
            await LoadDetails();
            await CheckAccessToOfflineOD();
            this.ProgressView.Hide();
        }

        private async Task LoadDetails()
        {
            try
            {
                // Uses the ids as Init set them; a null response leaves every shown value
                // unchanged.
                var response = await this.disturbanceRepository.GetDisturbanceDetails(id, listItemId);

                if (response != null)
                {
                    // Set before the main-thread block, so the value is in place when the access
                    // check runs next.
                    this.ListItemId = (int)response.ListItemId;

                    RunOnMainThread(() => 
                    {
                        // Title and Status have their tags stripped, while Description and
                        // Workaround keep their HTML. Status is the enum text, first passed
                        // through SplitCamelCase and OnlyFirstLetterToUpper.
                        this.Title = this.RemoveHTMLTags(response.Title);
                        this.Description = response.Description;
                        this.Workaround = response.Workaround;
                        this.Status = this.RemoveHTMLTags(response.Status.ToString().SplitCamelCase().OnlyFirstLetterToUpper());
                    });
                }
            }
            catch (ApiException apiException)
            {
                // Retries only this step through HandleApiException; ApiExceptionHandler runs when
                // it returns true.
                var handlingResult = await HandleApiException(apiException, null, LoadDetails);

                if (handlingResult)
                {
                    this.ApiExceptionHandler(apiException);
                }
            }
            catch (Exception exception)
            {
                this.ExceptionHandler(exception);
            }
        }

        private async Task CheckAccessToOfflineOD()
        {
            try
            {
                // A null response throws when its flag is read, and the general catch handles
                // that.
                var response = await this.profileRepository.GetProfileAccess();

                // With no flag value, AccessToModify and IsEditVisible keep their current values.
                if (response.AccessToOfflineOD.HasValue)
                {
                    this.AccessToModify = (bool)response.AccessToOfflineOD;
                    // IsEditVisible is only ever set to true here. For listItemId 5, or with no
                    // access, it stays as it was.
                    if (this.AccessToModify && listItemId == OFFLINE_DISTURBANCE)
                    {
                        IsEditVisible = true;
                    }
                }
            }
            catch (ApiException apiException)
            {
                var handlingResult = await HandleApiException(apiException, null, CheckAccessToOfflineOD);

                if (handlingResult)
                {
                    ApiExceptionHandler(apiException);
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler(exception);
            }
        }

        private string RemoveHTMLTags(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // The lazy pattern removes each tag separately, so '<b>Pump</b> down' becomes
                // 'Pump down'. Because '.' skips line breaks, a tag split over several lines is
                // kept.
                return Regex.Replace(input, @"<.*?>", string.Empty);
            }

            // Null and empty input are returned unchanged.
            return input;
        }
    }
}
