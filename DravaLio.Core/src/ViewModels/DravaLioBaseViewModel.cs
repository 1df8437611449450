/*
 * Base view model that resolves navigation, translation, alert and shared view-state services,
 * logs lifecycle events and closes itself through a back command. Its main job is to turn failed
 * API calls into localized alerts on the main thread plus log entries, with ErrorCode 0 read as no
 * connection. ApiExceptionHandler parses the error body into an ErrorModel, and GetErrorMessage
 * picks the message to show. HandleApiException handles 401 by refreshing the token under one
 * semaphore shared by every instance, then retrying the caller's work. A 400 during that refresh
 * or retry offers LogOut, which clears account and view state and navigates to LoginViewModel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLio.Core.Utils;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Logger;
using Galnolio.MvvmCross.TranslatePlugin;
using DravaLio.DataAccess;
using DravaLio.DataAccess.Models;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using IO.Swagger.Client;

namespace DravaLio.Core.ViewModels
{
    public class DravaLioBaseViewModel : BaseViewModel
    {
        private IMvxNavigationService _navigationService;
        public IMvxNavigationService NavigationService
        {
            get { return _navigationService; }
            // Besides its own change, this setter raises a change for BackCommand, because OnBack
            // closes through this service.
            private set
            {
                if (Equals(_navigationService, value))
                {
                    return;
                }

                _navigationService = value;
                RaisePropertyChanged(() => BackCommand);
                RaisePropertyChanged(() => NavigationService);
            }
        }

        private ITranslatePlugin _translator;
        public ITranslatePlugin Translator
        {
            get { return _translator; }
            private set
            {
                if (Equals(_translator, value))
                {
                    return;
                }

                _translator = value;
                RaisePropertyChanged(() => Translator);
            }
        }

        private INotificator _notificator;
        public INotificator Notificator
        {
            get { return _notificator; }
            private set
            {
                if (Equals(_notificator, value))
                {
                    return;
                }

                _notificator = value;
                RaisePropertyChanged(() => Notificator);
            }
        }

        private ViewState _viewState;
        public ViewState ViewState
        {
            get { return _viewState; }
            private set
            {
                if (Equals(_viewState, value))
                {
                    return;
                }

                _viewState = value;
                RaisePropertyChanged(() => ViewState);
            }
        }

        /// <summary>
        /// Created once on first read and then reused; a subclass can assign backCommand before
        /// that first read or override BackCommand.
        /// </summary>
        protected ICommand backCommand;
        public virtual ICommand BackCommand
        {

            get
            {
                if (backCommand == null)
                {
                    backCommand = new MvxCommand(OnBack);
                }

                return backCommand;
            }
        }

        public DravaLioBaseViewModel(IMvxNavigationService navigationService)
        {
            NavigationService = navigationService;
            Notificator = Mvx.Resolve<INotificator>();
            Translator = Mvx.Resolve<ITranslatePlugin>();

            // ViewState comes from the container rather than the constructor; LogOut calls Clean
            // on it, clearing shared state when the session ends.
            ViewState = Mvx.Resolve<ViewState>();
        }

        public override void OnCreate()
        {
            base.OnCreate();
            Logger.Instance.Info("Lifecycle: OnCreate " + GetType().Name);
        }

        public override void OnResume()
        {
            base.OnResume();
            Logger.Instance.Info("Lifecycle: OnResume " + GetType().Name);
        }

        public override void OnSuspend()
        {
            base.OnSuspend();
            Logger.Instance.Info("Lifecycle: OnSuspend " + GetType().Name);
        }

        private void OnBack()
        {
            // Closes this view model through the navigation service first, then logs the back
            // action.
            NavigationService.Close(this);
            Logger.Instance.Info("Lifecycle: OnBack " + GetType().Name);
        }

        /// <summary>
        /// A non-empty errorMessage is shown as given; otherwise one is derived from errorModel or
        /// the exception. The alert's OK button has no follow-up action.
        /// </summary>
        protected void ShowErrorMessageIfNeeded(string errorMessage, ErrorModel errorModel, ApiException ex)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = GetErrorMessage(errorModel, ex);
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                InvokeOnMainThread(() =>
                {
                    Notificator.ShowAlert(Translator.GetText("ErrorTitle"), errorMessage, Translator.GetText("OkButton"), null);
                });
            }
        }

        protected void ExceptionHandler(Exception ex, Action cancelAction = null)
        {
			// WebException or ApiException with ErrorCode 0 means no connection;
			// AuthorizationException means an expired session; anything else shows the full
			// exception text. Logging below is a separate step that runs in every case.
			if (ex is System.Net.WebException || (ex is ApiException && ((ApiException)ex).ErrorCode == 0))
			{
				InvokeOnMainThread (() => {
                    Notificator.ShowAlert(Translator.GetText("Error"),
						Translator.GetText("NoInternetConnection"), Translator.GetText("OK"), cancelAction);
				});
			}
			else if (ex is AuthorizationException)
			{
				InvokeOnMainThread(() =>
				{
                    // The session-expired alert ignores cancelAction, and its OK runs LogOut
                    // instead.
                    Notificator.ShowAlert(null, Translator.GetText("SessionExpired"), Translator.GetText("OK"), LogOut);
				});
			}
			else 
			{
				InvokeOnMainThread(() => {
                    Notificator.ShowAlert(Translator.GetText("Error"), ex.ToString(),
						Translator.GetText("OK"), cancelAction);
				});
			} 

            if (ex is AuthorizationException)
            {
                // Reading the response content is asynchronous, so for AuthorizationException the
                // log entry is written later, in the background, after this method has returned.
                RunInAsync(async () =>
                {
                    string errorContent = await ((AuthorizationException)ex).Content.ReadAsStringAsync();

                    Logger.Instance.Error(string.Format("StatusCode: {0}\n", ((AuthorizationException)ex).StatusCode) +
                    string.Format("Content: {0}\n", errorContent) +
                    string.Format("ExceptionHandler: {0}", ex.ToString()));
                });
            }
            else
            {
                Logger.Instance.Error(string.Format("ExceptionHandler: {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Returns null when ErrorCode is 0, after HasInternetConnection has shown the
        /// no-connection alert. Otherwise it returns the parsed ErrorModel, which is an empty model
        /// when the content does not parse.
        /// </summary>
        public ErrorModel ApiExceptionHandler(ApiException ex, Action cancelAction = null)
        {
            if (!HasInternetConnection(ex))
            {
                return null;
            }

            ErrorModel errorContent = ParseApiExceptionContent(ex.ErrorContent);
            string errorMessage = GetErrorMessage(errorContent, ex);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                // A 504 keeps the same message but uses a gateway-timeout alert title.
                if (ex.ErrorCode == 504)
                {
                    InvokeOnMainThread(() =>
                    {
                        Notificator.ShowAlert(Translator.GetText("GatewayTimeout"), errorMessage,
                            Translator.GetText("OK"), cancelAction);
                    });
                }
                else
                {
                    InvokeOnMainThread(() =>
                    {
						Notificator.ShowAlert(Translator.GetText("Error"), errorMessage,
                            Translator.GetText("OK"), cancelAction);
                    });
                }

				Logger.Instance.Warning(errorMessage);

                if (errorContent != null && errorContent.ModelState != null)
                {
					// Serialized to JSON so validation errors per field appear in the log.
					Logger.Instance.Warning(JsonConvert.SerializeObject(errorContent.ModelState));
                }
            }

            return errorContent;
        }

        /// <summary>
        /// Returns true for any ErrorCode other than 401, so the caller handles those itself. A 401
        /// always yields false, whether the refresh and retry succeed or not. Example: ErrorCode
        /// 404 gives true; 401 refreshes, runs action or function, and gives false.
        /// </summary>
        public async Task<bool> HandleApiException(ApiException ex, Action action = null, Func<Task> function = null)
        {
            return await Task.Run(async () =>
            {
                if (ex.ErrorCode != 401)
                {
                    return true;
                }

                Logger.Instance.Info("Lifecycle: Refresh Token " + GetType().Name);

                var accountRepository = Mvx.Resolve<IAccountRepository>();

                try
                {
                    // WaitOne with no timeout blocks until the shared count of 1 is free.
                    // Concurrent 401s from any view model therefore refresh one at a time.
                    if (refreshTokenSemaphore.WaitOne())
                    {
                        await accountRepository.RefreshToken();
                    }

                    // When both are given, only action runs; function is the fallback.
                    if (action != null)
                    {
                        action();
                    }
                    else if (function != null)
                    {
                        await function();
                    }
                }
                catch (ApiException apiException)
                {
                    // A 400 from the refresh or the retry is treated as an expired session. Any
                    // other ApiException goes through ApiExceptionHandler with no cancel action.
                    if (apiException.ErrorCode == 400)
                    {
                        lock (this)
                        {
                            Logger.Instance.Error(string.Format("SESSION EXPIRED {0}",apiException.ToString()));
                            InvokeOnMainThread(() => {
                                Notificator.ShowAlert(null, Translator.GetText("SessionExpired"), Translator.GetText("OK"), LogOut);
                            });
                        }
                    }
                    else
                    {
                        ApiExceptionHandler(apiException);
                    }
                }
                catch (Exception exception)
                {
                    ExceptionHandler(exception);
                }
                finally
                {
                    // Released on every path, including success, so the next waiting refresh can
                    // proceed.
                    refreshTokenSemaphore.Release();
                }
                return false;
            });
        }

        /// <summary>
        /// Static, with an initial and maximum count of 1, so one semaphore is shared by all
        /// instances.
        /// </summary>
        private static Semaphore refreshTokenSemaphore = new Semaphore(1, 1);

        /// <summary>
        /// async void, so every failure is caught here and logged instead of escaping. Order: clear
        /// the account, clear view state, then navigate to login.
        /// </summary>
        private async void LogOut()
        {
            try
            {
                Mvx.Resolve<IAccountRepository>().Clean();
                ViewState.Clean();
                await NavigationService.Navigate<LoginViewModel>(null);
            }
            catch (Exception e)
            {
                Logger.Instance.Error(e.ToString());
            }
        }

        /// <summary>
        /// Returns false only for ErrorCode 0 and shows the alert unless showErrorMessage is false;
        /// any other code returns true.
        /// </summary>
        protected bool HasInternetConnection(ApiException ex, bool showErrorMessage = true)
        {
            if (ex.ErrorCode == 0)
            {
                if (showErrorMessage)
                {
                    ShowNoInternetConnectionMessage();
                }

                return false;
            }

            return true;
        }

        protected void ShowNoInternetConnectionMessage()
        {
            InvokeOnMainThread(() =>
            {
                Notificator.ShowAlert(Translator.GetText("NoInternetConnection"));
            });

            Logger.Instance.Info("Lifecycle: No Internet Connection " + GetType().Name);
        }

        /// <summary>
        /// Content is read as a string; a failure to deserialize gives an empty ErrorModel instead
        /// of an exception.
        /// </summary>
        protected ErrorModel ParseApiExceptionContent(object content)
        {
            try
            {
                return JsonConvert.DeserializeObject<ErrorModel>(content as string);
            }
            catch (Exception)
            {
                return new ErrorModel();
            }
        }

        /// <summary>
        /// Prefers the server-supplied Message. When it is missing, it logs the exception and
        /// returns its text, so a message is still shown.
        /// </summary>
        protected string GetErrorMessage(ErrorModel errorModel, ApiException ex)
		{
			if (errorModel != null && errorModel.Message != null)
            {
                return errorModel.Message;
			}

			Logger.Instance.Error(string.Format("GetErrorMessage: {0}", ex));

			return ex.ToString();
		}
    }
}
