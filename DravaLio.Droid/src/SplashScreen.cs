namespace DravaLio.Droid
{
    using Android.App;
    using Android.OS;
    using DravaLio.Core;
    using MvvmCross.Droid.Views;
    using MvvmCross.Platform;

    /// <summary>
    /// The launcher: runs the Setup and the app start, then starts TestFairy.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Mvx.Resolve<ITestFairy>().Start();
        }
    }
}
