/*
 * Main shell tests after sign-in: the flyout menu, the home entries, sign-out from the profile and
 * a token refresh the user doesn't see. Each test checks view model state through Shown and the
 * text in Screen. Where a case needs it, the test first changes the backend's profile or tokens.
 */
using System;
using System.Linq;
using Android.App;
using DravaLio.Core.ViewModels;
using DravaLio.Tests.Core;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    [Collection("Mvx")]
    public class MainTests : EndToEnd
    {
        public MainTests(AppUnderTest app) : base(app) { }

        [Fact]
        public void WithoutReceiptsTheMenuLacksTheEntryAndTheFlyoutSwitchesScreens()
        {
            // The flag is cleared only for the sign-in. The finally block restores it, so a failed
            // sign-in can't leave it cleared for later tests that share this class's AppUnderTest.
            App.Server.Backend.Profile["canSubmitReceipts"] = false;
            try
            {
                SignIn();
            }
            finally
            {
                App.Server.Backend.Profile["canSubmitReceipts"] = true;
            }
            var main = Shown<MainViewModel>();
            Assert.Equal("anna.berg@company.example", main.UserEmail);
            Assert.DoesNotContain("icon_menu_receipts", Screen);
            Assert.False(Shown<HomeViewModel>().MenuReceiptsVisible);

            Do("run FlyoutMenuCommand");
            Assert.True(main.IsFlyoutMenuVisible);
            // With the receipts entry gone the items shift up, so Contact is index 4 here but
            // index 5 in ContactTests.
            Do("run SelectedMenuOptionCommand FlyoutMenu#4");
            Assert.NotNull(Shown<ContactViewModel>());
            // Choosing an entry replaces the home content instead of stacking on it.
            Assert.Null(Shown<HomeViewModel>());
            Assert.Equal("Contact", main.Title);
            Assert.False(main.IsFlyoutMenuVisible);
        }

        [Fact]
        public void HomeEntriesSwitchTheTab()
        {
            SignIn();
            Do("run IntranetCommand");
            Assert.Contains("NewsTitle=New canteen opens", Screen);
            // Index 0 brings back the home screen, whose entries are then used.
            Do("run SelectedMenuOptionCommand FlyoutMenu#0");
            Do("run MenuAppCatalogCommand");
            Assert.NotNull(Shown<AppCatalogViewModel>());
            Assert.Equal("App catalogue", Shown<MainViewModel>().Title);
        }

        [Fact]
        public void SignOutFromTheProfileClosesTheMainScreenAndShowsLogin()
        {
            SignIn();
            Do("run MenuUserProfileCommand");
            Assert.Equal("Anna Berg", Shown<UserProfileViewModel>().Name);
            Do("run SignOutCommand");
            // Login is the only view model left, on the only remaining activity.
            Assert.IsType<LoginViewModel>(Assert.Single(Host.Shown()));
            Assert.Single(Activity.Stack);
            // The device id is no longer on the backend's device list after sign-out.
            Assert.DoesNotContain("5a4d2c9e1f3b7a60", App.Server.Backend.Devices);
        }

        [Fact]
        public void AnExpiredTokenIsRefreshedUnseen()
        {
            SignIn();
            var backend = App.Server.Backend;
            var issued = backend.AccessTokens.Count;
            // Setting every token's expiry to now makes them all expired before the next call.
            lock (backend)
                foreach (var token in backend.AccessTokens.Keys.ToList())
                    backend.AccessTokens[token] = DateTimeOffset.UtcNow;
            Do("run SelectedMenuOptionCommand FlyoutMenu#1");
            Assert.Contains("NewsTitle=New canteen opens", Screen);
            Assert.DoesNotContain("!!", Screen);
            // A refresh issues exactly one new token, and no error dialog is shown.
            Assert.Equal(issued + 1, backend.AccessTokens.Count);
        }
    }
}
