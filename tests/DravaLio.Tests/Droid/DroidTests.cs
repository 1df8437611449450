using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Webkit;
using Com.Testfairy;
using DravaLio.Core;
using DravaLio.Core.Services;
using DravaLio.Core.ViewModels;
using DravaLio.Droid;
using DravaLio.Droid.Activities;
using DravaLio.Droid.Controls;
using DravaLio.Droid.Converters;
using DravaLio.Droid.Dialogs;
using DravaLio.Droid.Fragments;
using DravaLio.Droid.Utils;
using DravaLio.Tests.Core;
using DravaLio.Tests.DataAccess;
using Gcm.Client;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;
using Xunit;
using Fragment = Android.Support.V4.App.Fragment;

namespace DravaLio.Tests.Droid
{
    /// <summary>
    /// Starts the app through its launcher as in a new process, against the backend stand-in. The core's fixture gives
    /// each test a new personal folder and the settings; the launcher's Setup then registers the platform over its doubles.
    /// </summary>
    [Collection("Mvx")]
    public class DroidAppTests : IClassFixture<AppUnderTest>, IDisposable
    {
        /// <summary>
        /// Clearing GcmClient.Calls means each test sees only the calls it caused.
        /// </summary>
        public DroidAppTests(AppUnderTest app)
        {
            app.Start();
            TestFairy.Begin(null, null);
            GcmClient.Calls.Clear();
        }

        public void Dispose()
        {
            Kill();
        }

        /// <summary>The process ends: its activities and dialogs go, and the next launch runs the Setup again.</summary>
        private static void Kill()
        {
            // Drains the UI queue before finishing the activities. setupDone is a private static,
            // reset by reflection so the next launch runs Setup as a new process would.
            MvxAndroidMainThreadDispatcher.WaitIdle();
            Activity.Stack.ToList().ForEach(a => a.Finish());
            Dialog.Shown.Clear();
            typeof(MvxSplashScreenActivity).GetField("setupDone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        private static Activity Launch()
        {
            // Returns whichever activity ends up on top: the sign-in screen when signed out and
            // the main screen otherwise, as the first test shows.
            Application.Context.StartActivity(new Intent(Application.Context, typeof(SplashScreen)));
            MvxAndroidMainThreadDispatcher.WaitIdle();
            return Activity.Top;
        }

        /// <summary>Runs the UI thread's queue until the probe finds something.</summary>
        private static T Wait<T>(Func<T> probe) where T : class
        {
            T found = null;
            // Runs pending UI work before each probe, all within the one condition, and fails
            // after ten seconds. The remaining work is drained before returning.
            Assert.True(SpinWait.SpinUntil(() => MvxAndroidMainThreadDispatcher.RunPending() >= 0 && (found = probe()) != null, 10000));
            MvxAndroidMainThreadDispatcher.WaitIdle();
            return found;
        }

        /// <summary>The sign-in page redirects to the redirect_uri with a code.</summary>
        private static MainActivity SignIn(WebView webView = null)
        {
            (webView ?? Assert.IsType<LoginActivity>(Launch()).FindViewById<WebView>(Resource.Id.webView)).LoadUrl("http://mobileapp.example/?code=abc");
            // Loading a URL that carries a code completes sign-in; this returns once MainActivity
            // is on top.
            return Wait(() => Activity.Top as MainActivity);
        }

        /// <summary>
        /// Goes through the registered presenter, as navigation would.
        /// </summary>
        private static void Show(Type viewModelType, IMvxBundle parameters = null) => Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(viewModelType, parameters));

        /// <summary>
        /// The fragment currently held by the main content frame.
        /// </summary>
        private static Fragment Content(MainActivity main) => main.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);

        [Fact]
        public void TheAppStartsOnSignInUntilSomeoneSignsInThenOnTheMainScreenWithHome()
        {
            var login = Assert.IsType<LoginActivity>(Launch());
            var webView = login.FindViewById<WebView>(Resource.Id.webView);
            // The web view opens the view model's sign-in URL.
            Assert.Equal(((LoginViewModel)login.ViewModel).Url, webView.Url);

            var main = SignIn(webView);
            Assert.IsType<HomeFragment>(Content(main));
            // Signing in registers for push: the GCM client checks the device and the manifest,
            // then registers.
            Assert.Equal(new[] { "CheckDevice", "CheckManifest", "Register YOUR_GCM_SENDER_ID" }, GcmClient.Calls);

            // After a simulated restart, the stored sign-in skips the login screen, and the main
            // activity is the only one open.
            Kill();
            main = Assert.IsType<MainActivity>(Launch());
            Assert.IsType<HomeFragment>(Content(main));
            Assert.Single(Activity.Stack);
        }

        [Fact]
        public void EachFragmentShowsInTheMainContentFrameAndTheReceiptsGridFitsItsImages()
        {
            var main = SignIn();
            var frame = main.FindViewById(Resource.Id.content_frame);
            // The generic argument of each such fragment's base type is its view model, which is
            // what Show presents.
            var fragments = typeof(HomeFragment).Assembly.GetTypes().Where(t => t.GetCustomAttribute<MvxFragmentAttribute>() != null && typeof(MvxFragment).IsAssignableFrom(t)).ToList();
            // Adding or removing a fragment changes this count.
            Assert.Equal(7, fragments.Count);

            foreach (var type in fragments)
            {
                Show(type.BaseType.GetGenericArguments()[0]);
                MvxAndroidMainThreadDispatcher.WaitIdle();

                var fragment = Content(main);
                Assert.IsType(type, fragment);
                Assert.Same(frame, fragment.View.Parent);
                if (fragment is SubmitReceiptsFragment receipts)
                {
                    // Three square cells a row: four images take two rows of a third of the 1080 px wide screen.
                    var images = ((SubmitReceiptsViewModel)receipts.ViewModel).SelectedImages;
                    Enumerable.Range(0, 4).ToList().ForEach(i => images.Add(Stream.Null));
                    var grid = receipts.View.FindViewById(Resource.Id.gridView);
                    Assert.Equal(720, grid.LayoutParameters.Height);

                    // Paused and resumed again and again, then its view destroyed: no handler is left to resize the old grid.
                    Enumerable.Range(0, 2).ToList().ForEach(i => { receipts.OnPause(); receipts.OnResume(); });
                    receipts.OnDestroyView();
                    images.Clear();
                    Assert.Equal(720, grid.LayoutParameters.Height);
                }
            }
        }

        [Fact]
        public void TheMainScreenShowsBookingAsADialogThatItsCloseDismisses()
        {
            var main = SignIn();
            // The roomName parameter becomes the dialog view model's Title.
            Show(typeof(BookingMeetingRoomViewModel), new MvxBundle(new Dictionary<string, string> { { "roomName", "Harbour" } }));

            var dialog = Assert.Single(main.SupportFragmentManager.Fragments.OfType<BookingMeetingRoomDialog>());
            var alert = Assert.IsType<AlertDialog>(dialog.Dialog);
            Assert.Contains(alert, Dialog.Shown);
            // The dialog is not cancelable, so only a close request dismisses it.
            Assert.False(alert.Cancelable);
            Assert.Equal("Harbour", dialog.ViewModel.Title);

            // Closing through the presenter dismisses the alert and removes the fragment, leaving
            // the main screen with Home in its frame.
            Mvx.Resolve<IMvxViewPresenter>().Close(dialog.ViewModel);

            Assert.DoesNotContain(alert, Dialog.Shown);
            Assert.Empty(main.SupportFragmentManager.Fragments.OfType<BookingMeetingRoomDialog>());
            Assert.Same(main, Activity.Top);
            Assert.IsType<HomeFragment>(Content(main));
        }

        [Fact]
        public void APushedNewsLinkBringsUpTheMainScreenWhichOpensTheNews()
        {
            SignIn();
            // A GCM message intent with a url extra, shaped as the push service delivers it.
            var push = new Intent(Gcm.Client.Constants.INTENT_FROM_GCM_MESSAGE).PutExtra("url", "https://portal.example/sites/news/1");

            GcmClient.Deliver(Application.Context, push);

            // The news opens above the main screen, and these are the only two activities. Its
            // title is filled in later, so a second Wait polls for it.
            var details = Wait(() => Activity.Top as NewsDetailsActivity);
            Assert.Equal(new[] { typeof(MainActivity), typeof(NewsDetailsActivity) }, Activity.Stack.Select(a => a.GetType()));
            Wait(() => details.ViewModel.NewsDetailsTitle);
            Assert.Equal("New canteen opens", details.ViewModel.NewsDetailsTitle);
        }

        [Fact]
        public void LaunchBeginsTestFairyAndPlatformServicesStartIntentsMeasureTheScreenAndUsePush()
        {
            Launch();
            // TestFairy begins with the token the gateway stand-in hands out.
            Assert.True(SpinWait.SpinUntil(() => !string.IsNullOrEmpty(TestFairy.Token), 10000));

            // Started intents form a global list, so only those started after this count are
            // checked.
            var started = Context.StartedIntents.Count;
            var store = Mvx.Resolve<IStoreService>();
            store.OpenApplication(ExternalAppName.CamScanner);
            // A scanner app without a package name opens nothing.
            store.OpenApplication(ExternalAppName.EvernoteScannable);
            Mvx.Resolve<ICallServiceDesk>().CallServiceDesk("70201234", null);
            var intents = Context.StartedIntents.Skip(started).ToList();
            Assert.Equal(new[] { Intent.ActionView, Intent.ActionDial }, intents.Select(i => i.Action));
            Assert.StartsWith("market://details?id=", intents[0].Data.ToString());
            // The dial intent's data is tel:, a space, then the number.
            Assert.Equal("tel: 70201234", intents[1].Data.ToString());

            Assert.Equal(360, Mvx.Resolve<IScreenInformation>().ScreenWidth);

            var hub = Mvx.Resolve<INotificationHub>();
            hub.Register();
            hub.Unregister();
            // Each hub call checks the device and the manifest first, then registers or
            // unregisters. The launch itself adds no calls.
            Assert.Equal(new[] { "CheckDevice", "CheckManifest", "Register YOUR_GCM_SENDER_ID", "CheckDevice", "CheckManifest", "UnRegister" }, GcmClient.Calls);
        }
    }

    /// <summary>Reads the device's started intents, a global list.</summary>
    [Collection("Mvx")]
    public class DroidControlTests
    {
        [Fact]
        public void ConvertersFillHtmlTemplatesInvertBoolsAndFindDrawables()
        {
            // A known parameter name selects a stored HTML template; any other parameter is used
            // as the format itself.
            IMvxValueConverter html = new FormatHtmlValueConverter();
            Assert.Equal("<span><b>Big news</b></span>", html.Convert("Big news", typeof(string), "NewsDetailsSummaryFormat", null));
            Assert.Contains("color: #424242; word-break:break-all;\">Down</body>", (string)html.Convert("Down", typeof(string), "OperationalDisturbanceDescription", null));
            Assert.Contains("font-size: 14; color: #95989A;", (string)html.Convert("App", typeof(string), "AppCatalogDescription", null));
            // Any other parameter is the format itself; blank text gives nothing.
            Assert.Equal("<i>x</i>", html.Convert("x", typeof(string), "<i>{0}</i>", null));
            Assert.Equal(string.Empty, html.Convert(" ", typeof(string), "NewsDetailsSummaryFormat", null));

            // The result comes back boxed, which is why it is compared with false as an object.
            Assert.Equal(false, new BoolToNegativeBoolConverter().Convert(true, typeof(bool), null, null));
            IMvxValueConverter image = new ImageNameToResourceIdConverter();
            Assert.Equal(Resource.Drawable.splash, image.Convert("splash", typeof(int), null, null));
            // A name with no matching drawable throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => image.Convert("no_such_image", typeof(int), null, null));
        }

        [Fact]
        public void TabLayoutFollowsItsTabListAndSkipsTheSelectionOfTheFirstTab()
        {
            var selected = new List<int>();
            var tabs = new BindableTabLayout(Application.Context) { TabChangeCommand = new MvxCommand<int>(selected.Add) };
            // A null command is not taken.
            tabs.TabChangeCommand = null;

            // Setting Tabs rebuilds the tabs. Selecting the third tab records index 2, while the
            // first tab being selected as the tabs are built is not reported.
            tabs.Tabs = new List<string> { "News", "Contacts", "Apps" };
            tabs.GetTabAt(2).Select();
            Assert.Equal(new[] { 2 }, selected);

            // A new list replaces the tabs rather than adding to them, and null clears them.
            tabs.Tabs = new List<string> { "Home", "Contacts" };
            Assert.Equal(new[] { "Home", "Contacts" }, Enumerable.Range(0, tabs.TabCount).Select(i => tabs.GetTabAt(i).Text));
            tabs.Tabs = null;
            Assert.Equal(0, tabs.TabCount);
        }

        [Fact]
        public void WebViewClientSendsTheTokenOnlyToThePortalAndHandsNavigationToAnIntent()
        {
            var view = new BindableWebView(Application.Context, null) { Token = "Bearer abc" };
            // Both the private client field and the private CreateRequest method are reached by
            // reflection.
            var client = (CustomWebViewClient)typeof(BindableWebView).GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            // The request is only built, never sent: the portal host is not reached.
            Func<string, WebHeaderCollection> headers = url =>
                ((HttpWebRequest)typeof(CustomWebViewClient).GetMethod("CreateRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(client, new object[] { url })).Headers;
            // The token is sent only over https to the portal host, matched regardless of case.
            // Another host, or plain http, gets no Authorization header.
            Assert.Equal("Bearer abc", headers("https://PORTAL.example/sites/news/canteen.png")[HttpRequestHeader.Authorization]);
            Assert.Null(headers("https://images.example/canteen.png")[HttpRequestHeader.Authorization]);
            Assert.Null(headers("http://portal.example/canteen.png")[HttpRequestHeader.Authorization]);

            // A page outside the portal is handed to an ACTION_VIEW intent, and the view itself is
            // left without a URL.
            view.LoadUrl("https://company.example/people");

            var intent = Context.StartedIntents.Last();
            Assert.Equal((Intent.ActionView, "https://company.example/people"), (intent.Action, intent.Data.ToString()));
            Assert.Null(view.Url);

            // An intercepted page hands on its MIME type and charset apart.
            var page = "http://127.0.0.1:" + ServerFixture.FreePort() + "/";
            // A one-shot local server that answers with three bytes and a content type carrying a
            // charset.
            using var listener = new HttpListener { Prefixes = { page } };
            listener.Start();
            listener.GetContextAsync().ContinueWith(context =>
            {
                context.Result.Response.ContentType = "text/html; charset=utf-8";
                context.Result.Response.Close(new byte[] { 60, 112, 62 }, false);
            });
            // A POST is left to the WebView, which sends its body: it is not fetched again as a GET.
            Assert.Null(client.ShouldInterceptRequest(view, new Request { Url = Android.Net.Uri.Parse(page), Method = "POST" }));
            // A GET is fetched by the client itself, and the content type is split into a MIME
            // type and an encoding for the response.
            var response = client.ShouldInterceptRequest(view, new Request { Url = Android.Net.Uri.Parse(page), Method = "GET" });
            Assert.Equal(("text/html", "utf-8", 3), (response.MimeType, response.Encoding, new StreamReader(response.Data).ReadToEnd().Length));
        }

        /// <summary>
        /// A minimal IWebResourceRequest that carries only a URL and a method.
        /// </summary>
        private class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Android.Net.Uri Url { get; set; }

            public string Method { get; set; }
        }
    }
}
