using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DravaLio.Core.Utils;
using DravaLio.Core.ViewModels;
using DravaLio.DataAccess;
using DravaLio.Tests.DataAccess;
using Galnolio.MvvmCross.Logger;
using IO.Swagger.Client;
using IO.Swagger.Model;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;

namespace DravaLio.Tests.Core
{
    /// <summary>DravaLioBaseViewModel's routing of failed backend calls, in the started app.</summary>
    [Collection("Mvx")]
    public class ApiFailureTests : IClassFixture<AppUnderTest>
    {
        /// <summary>Makes a backend call the way the screens do.</summary>
        public class Probe : DravaLioBaseViewModel
        {
            public Probe(IMvxNavigationService navigationService) : base(navigationService) { }

            /// <summary>
            /// Runs the call and routes its failures. An ApiException goes to HandleApiException
            /// along with a retry that re-enters Load with the same call, and ApiExceptionHandler
            /// shows the alert only when HandleApiException returns true. Any other exception goes
            /// to ExceptionHandler. The 401 test counts two runs of its call, so this retry is how
            /// the refreshed token gets used.
            /// </summary>
            public async Task Load(Func<Task> call)
            {
                try { await call(); }
                catch (ApiException ex) { if (await HandleApiException(ex, null, () => Load(call))) ApiExceptionHandler(ex); }
                catch (Exception ex) { ExceptionHandler(ex); }
            }
        }

        /// <summary>
        /// Expected both for a refused token refresh and for a call made while signed out.
        /// </summary>
        private const string SessionExpired = "Your session has expired. Please sign in again.";
        private readonly AppUnderTest app;
        private readonly Probe probe;
        private readonly IAccountRepository account;
        private readonly IProfileRepository profiles;

        /// <summary>
        /// xUnit builds a new instance for each test, so Start runs before every test. The Probe is
        /// built through IoC after Start so it receives the navigation service that Start
        /// registered.
        /// </summary>
        public ApiFailureTests(AppUnderTest app)
        {
            this.app = app;
            app.Start();
            probe = Mvx.IocConstruct<Probe>();
            account = Mvx.Resolve<IAccountRepository>();
            profiles = Mvx.Resolve<IProfileRepository>();
        }

        /// <summary>
        /// Signs in while the backend issues zero-lifetime tokens, so the stored access token is
        /// already expired and the next authorized call gets a 401. The one-hour lifetime is
        /// restored afterwards so that a refresh yields a usable token.
        /// </summary>
        private async Task SignInWithAnExpiredToken()
        {
            app.Server.Backend.TokenLifetime = TimeSpan.Zero;
            await account.Login("code");
            app.Server.Backend.TokenLifetime = TimeSpan.FromHours(1);
        }

        /// <summary>
        /// Clearing Presented first means the single entry afterwards must come from pressing OK.
        /// The test expects that press to sign the user out and request LoginViewModel.
        /// </summary>
        private void PressOkAndSeeTheSignInScreen(Alert alert)
        {
            app.Device.Presented.Clear();
            alert.Press("OK");
            Assert.False(account.IsUserLoggedIn());
            Assert.Equal(typeof(LoginViewModel), Assert.IsType<MvxViewModelRequest>(Assert.Single(app.Device.Presented)).ViewModelType);
        }

        [Fact]
        public async Task NoConnectionShowsTheNoConnectionText()
        {
            Assert.NotNull(Logger.Instance);
            lock (app.Server.Backend)
                Assert.Contains(app.Server.Backend.Logs, entry => entry.Contains("MvxApplication initialization finished."));
            // FreePort returns a port whose listener has already stopped, so pointing the API URL
            // at it makes the login fail to connect.
            Environment.SetEnvironmentVariable("DRAVALIO_API_URL", "http://127.0.0.1:" + ServerFixture.FreePort());

            await probe.Load(() => account.Login("code"));

            Assert.Equal("No internet connection. Please check your connection and try again.", Assert.Single(app.Device.Alerts).Message);
        }

        [Fact]
        public async Task A504AlertsUnderItsOwnTitleAndOtherErrorsUnderErrorBothWithTheServersMessage()
        {
            await probe.Load(() => throw new ApiException(504, "Error calling api/news: 504", "{\"message\":\"The gateway timed out.\"}"));
            await account.Login("code");
            await probe.Load(() => Mvx.Resolve<INewsRepository>().GetNewsDetails(99));

            var alerts = app.Device.Alerts;
            Assert.Equal(("The server took too long to answer", "The gateway timed out.", "Error", "Not found."), (alerts[0].Title, alerts[0].Message, alerts[1].Title, alerts[1].Message));
        }

        [Fact]
        public async Task A401RefreshesTheTokenAndRetriesTheCall()
        {
            await SignInWithAnExpiredToken();
            var calls = 0;
            ProfileModel profile = null;

            // The lambda counts its runs. The first run gets the 401, and the retry handed to
            // HandleApiException runs it again after the refresh, giving two runs and no alert.
            await probe.Load(async () => { calls++; profile = await profiles.GetProfile(); });

            Assert.Equal((2, "Anna"), (calls, profile.FirstName));
            Assert.Empty(app.Device.Alerts);
        }

        [Fact]
        public async Task ARefusedRefreshOrAMissingSignInEndsTheSessionAndItsAlertSignsOut()
        {
            await SignInWithAnExpiredToken();
            // With no refresh tokens left, the backend refuses the refresh; the DataAccess tests
            // show this as a 400.
            lock (app.Server.Backend) app.Server.Backend.RefreshTokens.Clear();
            // A pending push link, which the test expects signing out to clear.
            Mvx.Resolve<ViewState>().PushUrl = "https://portal.example/news/1";

            await probe.Load(() => profiles.GetProfile());
            var alert = Assert.Single(app.Device.Alerts);
            Assert.Equal((null, SessionExpired), (alert.Title, alert.Message));
            PressOkAndSeeTheSignInScreen(alert);
            Assert.Null(Mvx.Resolve<ViewState>().PushUrl);

            // Signed out, the repositories throw AuthorizationException: the same alert.
            await probe.Load(() => profiles.GetProfile());
            Assert.Equal(SessionExpired, app.Device.Alerts.Last().Message);
            // The failure while signed out is also logged. Its entry reaches the Backend's logs
            // asynchronously, so the test polls for up to five seconds.
            Assert.True(SpinWait.SpinUntil(() => { lock (app.Server.Backend) return app.Server.Backend.Logs.Any(entry => entry.Contains("No signed-in account.")); }, 5000));
            PressOkAndSeeTheSignInScreen(app.Device.Alerts.Last());
        }
    }
}
