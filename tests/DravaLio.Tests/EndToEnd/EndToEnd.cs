using System;
using System.Linq;
using System.Reflection;
using Android.App;
using DravaLio.AndroidHost;
using DravaLio.Tests.Core;
using MvvmCross.Droid.Views;
using MvvmCross.Platform.Platform;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    /// <summary>
    /// One run of the app as the host example runs it: a fresh personal folder, the backend stand-in, the launcher,
    /// then each step typed as a user types it. Derived classes carry [Collection("Mvx")].
    /// </summary>
    public abstract class EndToEnd : IClassFixture<AppUnderTest>, IDisposable
    {
        protected readonly AppUnderTest App;
        protected readonly Host Host = new Host();
        protected string Screen;

        protected EndToEnd(AppUnderTest app)
        {
            App = app;
            app.Prepare();
            Screen = Host.Start();
        }

        /// <summary>Types one action; the screen shown after it is kept in Screen.</summary>
        protected string Do(string action) => Screen = Host.Do(action);

        /// <summary>The sign-in page redirects to the redirect_uri with a code.</summary>
        protected void SignIn() => Do("link http://mobileapp.example/?code=abc");

        protected T Shown<T>() => Host.Shown().OfType<T>().FirstOrDefault();

        /// <summary>The process ends: its activities and dialogs go, and the next launch runs the Setup again.</summary>
        public void Dispose()
        {
            MvxAndroidMainThreadDispatcher.WaitIdle();
            Activity.Stack.ToList().ForEach(a => a.Finish());
            Dialog.Shown.Clear();
            typeof(MvxSplashScreenActivity).GetField("setupDone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }
    }
}
