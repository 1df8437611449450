/*
 * Sends a push notification for one disturbance, using a title the user can edit. Init receives
 * the disturbance id, the list item id and the starting title from the navigation that opens this
 * screen. SendCommand calls Send, which checks the title, calls the repository and reports the
 * outcome in an alert.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using DravaLio.DataAccess;

using IO.Swagger.Client;

using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace DravaLio.Core.ViewModels
{
    public class PushMessageViewModel : DravaLioBaseViewModel
    {
        private readonly IDisturbanceRepository disturbanceRepository;
        private readonly IProfileRepository profileRepository;
        private int id;
        private int listItemId;
        private string title;

        private ICommand sendCommand;

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                if (string.Equals(this.title, value))
                {
                    return;
                }

                this.title = value;
                this.RaisePropertyChanged("Title");
            }
        }


        public ICommand SendCommand
        {
            get
            {
                this.sendCommand = this.sendCommand ?? new MvxCommand(() =>
                {
                    // The Task returned by Send is not awaited, so the command returns before the
                    // request finishes; Send catches exceptions itself.
                    this.Send();
                });

                return this.sendCommand;
            }
        }

        public PushMessageViewModel(IMvxNavigationService navigationService, IDisturbanceRepository disturbanceRepository, IProfileRepository profileRepository)
            : base(navigationService)
        {
            this.disturbanceRepository = disturbanceRepository;
            this.profileRepository = profileRepository;
        }

        /// <summary>
        /// id and listItemId go straight to the fields with no change event. Title uses its setter,
        /// so a bound field shows it.
        /// </summary>
        public void Init(int id, int listItemId, string title)
        {
            this.id = id;
            this.listItemId = listItemId;
            this.Title = title;
        }

        private async Task Send()
        {
            this.ProgressView.Show();
            try
            {
                // A null or empty title stops here with an error alert, and the finally block
                // still hides the progress view.
                if (string.IsNullOrEmpty(this.Title))
                {
                    RunOnMainThread(() =>
                    {
                        this.Notificator.ShowAlert(Translator.GetText("PushMessageEmptyError"));
                    });

                    return;
                }

                // The success alert appears only after this call completes without an exception.
                await this.disturbanceRepository.SendPushNotification(id, listItemId, Title);

                RunOnMainThread(() =>
                {
                    this.Notificator.ShowAlert(Translator.GetText("PushMessageSuccess"));
                });
            }
            catch (ApiException apiException)
            {
                // Send itself is passed as the retry action; ApiExceptionHandler runs only when
                // HandleApiException returns true.
                var handlingResult = await HandleApiException(apiException, null, Send);

                if (handlingResult)
                {
                    this.ApiExceptionHandler(apiException);
                }
            }
            catch (Exception exception)
            {
                this.ExceptionHandler(exception);
            }
            finally
            {
                ProgressView.Hide();
            }
        }

    }
}
