/*
 * Login screen view model that holds the authorization URL for the sign-in page. It also exposes a
 * command taking the code that page returns. LogIn exchanges the code through the account
 * repository and registers notifications on the main thread. It then opens MainViewModel and
 * closes itself. Each failure is shown in an alert whose OK closes the login screen, and a
 * progress view stays up while the attempt runs.
 */
using System;
using System.Windows.Input;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Logger;
using DravaLio.Core.Services;
using DravaLio.DataAccess;
using Newtonsoft.Json;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using IO.Swagger.Client;

namespace DravaLio.Core.ViewModels
{
    public class LoginViewModel : DravaLioBaseViewModel
    {
        private IAccountRepository accountRepository;
        private INotificationHub notificationHub;

        private string _url;
        public string Url
        {
            get { return _url; }
            private set
            {
                // Ordinal comparison, so a change only in letter case still counts as a new URL.
                if (string.Equals(_url, value, StringComparison.Ordinal))
                {
                    return;
                }

                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        protected ICommand logInCommand;
        public virtual ICommand LogInCommand
        {
            get
            {
                if (logInCommand == null)
                {
                    // The command's string parameter is the authorization code, which is passed on
                    // to LogIn through RunInAsync.
                    logInCommand = new MvxCommand<string>((code) =>
                        {
                            RunInAsync(() =>
                                {
                                    LogIn(code);
                                });
                        });
                }

                return logInCommand;
            }
        }

        public LoginViewModel(IMvxNavigationService navigationService, IAccountRepository accountRepository, INotificationHub notificationHub)
            : base(navigationService)
        {
            this.accountRepository = accountRepository;
            this.notificationHub = notificationHub;
            // response_type=code asks the sign-in page for an authorization code; the client id
            // fills {0} and the redirect URI fills {1}.
            Url = string.Format("https://login.microsoftonline.com/tenant.example/oauth2/authorize?response_type=code&client_id={0}&redirect_uri={1}", 
                "YOUR_CLIENT_ID",
                "http://mobileapp.example");
        }

        private async System.Threading.Tasks.Task LogIn(string code)
        {
            // No catch below rethrows, so Hide at the end runs after success and after every
            // handled failure.
            ProgressView.Show();

            try
            {
                await accountRepository.Login(code);
                RunOnMainThread(() =>
                {
                    // Registration happens only after Login completes without throwing.
                    notificationHub.Register();
                });
                // askAboutNotifications = true is passed to MainViewModel, and the login screen closes itself so
                // back navigation does not return to it.
                ShowViewModel<MainViewModel>(new { askAboutNotifications = true });
                Close(this);
            }
            catch (ApiException exception) when(exception.ErrorCode == 0)
            {
                Logger.Instance.Warning(exception.ToString());
                RunOnMainThread (() =>
                {
                    Notificator.ShowAlert(Translator.GetText("Error"),
                        Translator.GetText("NoInternetConnection"), Translator.GetText("OK"), () => NavigationService.Close(this));
                });
            }
            catch (ApiException ex)
            {
                ex.ToString();

                // First tries the server's JSON Message. Parse failures are ignored, and an empty
                // result falls back to the exception text inside the main-thread callback.
                string errorMessage = string.Empty;

                try
                {
                    dynamic dynObj = JsonConvert.DeserializeObject<DravaLio.DataAccess.Models.ErrorModel>(ex.ErrorContent);
                    errorMessage = dynObj.Message;
                }
                catch {}
                
                RunOnMainThread(() =>
                {
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = ex.ToString();
                    }
                    
                    Notificator.ShowAlert(Translator.GetText("Error"),
                        errorMessage, Translator.GetText("OK"), () => NavigationService.Close(this));
                });
            }
            catch (Exception ex)
            {
                // Any other failure is logged and shown in full, again closing the login screen on
                // OK.
                Logger.Instance.Error(ex.ToString());
                RunOnMainThread (() =>
                {
					Notificator.ShowAlert(Translator.GetText("Error"), ex.ToString(), Translator.GetText("OK"), () => NavigationService.Close(this));
                });
            }
            
            ProgressView.Hide();
        }
    }
}
