/*
 * Drives the app end to end through sign-in. A sign-in link whose code is empty keeps the login
 * screen and shows an error alert, and pressing OK closes it. After a restart, a normal sign-in
 * lands on the main screen with the home page, the user's name and the menu.
 */
using DravaLio.Core.ViewModels;
using DravaLio.Tests.Core;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    [Collection("Mvx")]
    public class SignInTests : EndToEnd
    {
        public SignInTests(AppUnderTest app) : base(app) { }

        [Fact]
        public void AnEmptyCodeIsRefusedAndACodeSignsInToTheMainScreenWithMenuAndProfile()
        {
            Assert.NotNull(Shown<LoginViewModel>());
            // The query parameter code is present but empty, so sign-in is refused instead of
            // going ahead.
            Do("link http://mobileapp.example/?code=");
            Assert.NotNull(Shown<LoginViewModel>());
            Assert.Contains("!! Error: The authorization code is missing. [OK]", Screen);

            // OK closes the sign-in screen; the user starts the app again.
            Do("press OK");
            Assert.Null(Shown<LoginViewModel>());
            // Starting the host again reopens the login screen that OK closed, so SignIn has a
            // screen to work on.
            Host.Start();
            SignIn();
            var main = Shown<MainViewModel>();
            Assert.NotNull(Shown<HomeViewModel>());
            Assert.Equal("Anna Berg", main.UserName);
            Assert.Contains("[2] IconName=icon_menu_receipts", Screen);
            Assert.Null(Shown<LoginViewModel>());
        }
    }
}
