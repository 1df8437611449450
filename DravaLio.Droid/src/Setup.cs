/*
 * MvvmCross calls CreateApp at startup, and it registers the Android implementations of the core's
 * service interfaces as singletons before returning App. CreateViewPresenter extends the default
 * presenter with the handler for back-navigation hints.
 */
namespace DravaLio.Droid
{
    using Android.Content;
    using DravaLio.Core;
    using DravaLio.Core.Services;
    using DravaLio.Droid.Services;
    using Galnolio.DataAccess;
    using Galnolio.DataAccess.Droid;
    using Galnolio.MvvmCross.Core;
    using Galnolio.MvvmCross.Core.Droid;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Droid.Platform;
    using MvvmCross.Droid.Views;
    using MvvmCross.Platform;

    /// <summary>
    /// Registers the platform services the core resolves, then creates the App.
    /// </summary>
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override MvxApplication CreateApp()
        {
            // The registrations come first so that they exist before App is returned and started.
            // Each one is a single shared instance.
            Mvx.RegisterSingleton<IDatabase>(new DroidDatabase());
            Mvx.RegisterSingleton<IPathHelper>(new DroidPathHelper());
            DroidInitializer.RegisterTypes();
            Mvx.RegisterSingleton<IGeoLocatorService>(new DroidGeoLocator());
            Mvx.RegisterSingleton<IStoreService>(new DroidGooglePlayService());
            Mvx.RegisterSingleton<ICallServiceDesk>(new DroidCallServiceDesk());
            Mvx.RegisterSingleton<IScreenInformation>(new DroidScreenInformation());
            Mvx.RegisterSingleton<ITestFairy>(new DroidTestFairy());
            // The hub is built with the application context, which outlives any single activity.
            Mvx.RegisterSingleton<INotificationHub>(new DroidNotificationHub(this.ApplicationContext));

            return new App();
        }

        /// <summary>
        /// The view models' Close overloads send a BackToViewModelHint.
        /// </summary>
        protected override MvxAndroidViewPresenter CreateViewPresenter()
        {
            var presenter = base.CreateViewPresenter();
            // Without this line, a BackToViewModelHint has no Android handler. Handle returns
            // false when no activity holds the target view model.
            presenter.AddPresentationHintHandler<BackToViewModelHint>(BackToViewModelHintHandler.Handle);

            return presenter;
        }
    }
}
