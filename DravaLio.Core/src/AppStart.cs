/*
 * Picks the first screen when the app starts: the main view model if a user is logged in,
 * otherwise the login view model.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using Galnolio.MvvmCross.Logger;
using DravaLio.Core.ViewModels;
using DravaLio.DataAccess;

namespace DravaLio.Core
{
    public class AppStart : IMvxAppStart
    {
        /// <summary>
        /// Returns at once. Navigation runs on in Navigate, which logs any failure.
        /// </summary>
        public void Start (object hint = null)
        {
            Navigate ();
        }

        /// <summary>
        /// Being async void, it cannot be awaited by Start; navigation errors inside the try are
        /// logged instead of thrown, and only if a logger exists.
        /// </summary>
        private async void Navigate ()
        {
            var navigationService = Mvx.Resolve<IMvxNavigationService> ();
            var accountRepository = Mvx.Resolve<IAccountRepository> ();

            try
            {
                if (accountRepository.IsUserLoggedIn ())
                    await navigationService.Navigate<MainViewModel> ();
                else
                    await navigationService.Navigate<LoginViewModel> ();
            }
            catch (Exception ex)
            {
                Logger.Instance?.Error (String.Format ("{0}", ex.ToString ()));
            }
        }
    }
}
