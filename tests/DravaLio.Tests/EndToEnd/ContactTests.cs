/*
 * Contact screen tests driven through the Host from the EndToEnd base: each test signs in, opens
 * flyout entry 5, then types actions and checks both the shown view models and the backend's
 * disturbance and push lists. One test covers list order, refresh, the read-only detail view and
 * the dial intent. Another creates, edits and pushes an offline disturbance and checks the refusal
 * messages. The last swaps in a translation plugin mid-run so the status labels change, and checks
 * that the stored status key still round-trips.
 */
using System;
using System.Linq;
using DravaLio.Core.ViewModels;
using DravaLio.Server;
using DravaLio.Tests.Core;
using Galnolio.MvvmCross.TranslatePlugin;
using MvvmCross.Platform;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    /// <summary>
    /// Sharing the Mvx collection keeps this class from running in parallel with the other
    /// end-to-end classes, which all use the static Mvx container and activity stack.
    /// </summary>
    [Collection("Mvx")]
    public class ContactTests : EndToEnd
    {
        public ContactTests(AppUnderTest app) : base(app) { }

        [Fact]
        public void TheListIsNewestFirstARefreshBringsANewOneItsDetailsOpenAndTheServiceDeskIsDialled()
        {
            SignIn();
            Do("run SelectedMenuOptionCommand FlyoutMenu#5");
            // Dates are read in the order the list shows them.
            var dates = Shown<ContactViewModel>().ContactDisturbances.Select(c => c.Model.BreakdownStart).ToList();
            Assert.Equal(App.Server.Backend.Disturbances.Count, dates.Count);
            // A list equal to its own descending sort is newest first; equal dates may sit in
            // either order.
            Assert.Equal(dates.OrderByDescending(d => d), dates);

            // The backend list is changed under its lock, as every test does. Its start is an hour
            // ahead of now, so after the refresh it sorts to index 0.
            lock (App.Server.Backend)
                App.Server.Backend.Disturbances.Add(new Disturbance(90, 190, "Heating off", "Cold offices.", null, "Problem", DateTimeOffset.UtcNow.AddHours(1)));
            Do("run RefreshCommand");
            Assert.Equal("Heating off", Shown<ContactViewModel>().ContactDisturbances[0].Model.Title);

            // Index 0 is the item added above.
            Do("run SelectedIssueCommand ContactDisturbances#0");
            var details = Shown<OperationalDisturbancesViewModel>();
            Assert.Equal("Cold offices.", details.Description);
            // An item from this list opens read-only; in NewsTests, a disturbance opened from an
            // offline-contacts push shows the edit button.
            Assert.False(details.IsEditVisible);

            Do("back");
            Do("run CallServiceDeskCommand");
            // Lines starting with ">>" are the intents the app launched.
            Assert.Contains(">> android.intent.action.DIAL tel: + 45 00000000", Screen);
        }

        [Fact]
        public void AnOfflineDisturbanceIsCreatedEditedAndPushedAndEmptyTitlesAreRefused()
        {
            SignIn();
            Do("run SelectedMenuOptionCommand FlyoutMenu#5");
            Do("run CreateOfflineOdCommand");
            // The title is still empty, so only the status is set when saving.
            Do("set StatusSelected Statuses#0");
            Do("run SaveCommand");
            // A "!!" line is the error dialog.
            Assert.Contains("!! : Please enter a title and choose a status.", Screen);
            // Back closes the dialog and leaves the form, with the chosen status, in place.
            Do("back");
            Do("set Title Lift stuck");
            Do("run SaveCommand");
            Assert.Equal("Lift stuck", Shown<OperationalDisturbancesViewModel>().Title);
            var created = App.Server.Backend.Disturbances.Single(d => d.Title == "Lift stuck");
            // Statuses#0 is stored under the key "Problem" in the offline list.
            Assert.Equal((Backend.Offline, "Problem"), (created.ListItemId, created.Status));

            Do("run EditCommand");
            Do("set Workaround Use the stairs.");
            Do("set StatusSelected Statuses#1");
            Do("run SaveCommand");
            Assert.Equal("Solved workaround", Shown<OperationalDisturbancesViewModel>().Status);
            var edited = App.Server.Backend.Disturbances.Single(d => d.Id == created.Id);
            Assert.Equal(("Use the stairs.", "SolvedWorkaround"), (edited.Workaround, edited.Status));

            Do("run SendCommand");
            // "set" with no value clears the title, so the second send must be refused.
            Do("set Title");
            Do("run SendCommand");
            Assert.Contains("!! : Please enter a title.", Screen);
            // The refused send leaves no push on the backend.
            Assert.Empty(App.Server.Backend.Pushes);
            Do("back");
            Do("set Title Lift stuck again");
            Do("run SendCommand");
            Assert.Contains("!! : The push message was sent.", Screen);
            // Assert.Single also proves the earlier refused send added nothing. The push carries
            // the disturbance's id, the offline list and the new title.
            Assert.Equal(new Push(created.Id, Backend.Offline, "Lift stuck again"), Assert.Single(App.Server.Backend.Pushes));
        }

        /// <summary>The app's texts in another language: the three statuses read otherwise.</summary>
        private class OtherLanguage : ITranslatePlugin
        {
            private readonly ITranslatePlugin english = Mvx.Resolve<ITranslatePlugin>();

            /// <summary>
            /// Keys starting with NewOfflineOd come back in brackets, so the offline form's labels
            /// differ from English; every other key passes through.
            /// </summary>
            public string GetText(string key) => key.StartsWith("NewOfflineOd") ? "[" + key + "]" : english.GetText(key);

            /// <summary>
            /// Formatted texts are not changed.
            /// </summary>
            public string GetText(string key, params object[] args) => english.GetText(key, args);
        }

        [Fact]
        public void InAnotherLanguageThePickedStatusIsSavedAndEditedAgain()
        {
            SignIn();
            // From here on, each resolve of the translator returns OtherLanguage.
            Mvx.RegisterSingleton<ITranslatePlugin>(new OtherLanguage());
            Do("run SelectedMenuOptionCommand FlyoutMenu#5");
            Do("run CreateOfflineOdCommand");
            Do("set Title Door jammed");
            // With the bracketed labels, Statuses#2 is still stored as the key "Solved".
            Do("set StatusSelected Statuses#2");
            Do("run SaveCommand");
            var created = App.Server.Backend.Disturbances.Single(d => d.Title == "Door jammed");
            Assert.Equal("Solved", created.Status);

            Do("run EditCommand");
            Do("set StatusSelected Statuses#1");
            Do("run SaveCommand");
            // The form is opened again and saved with no change, so the status it preselects has
            // to be found among the changed labels.
            Do("run EditCommand");
            Do("run SaveCommand");
            // A successful save closes the form, so no NewOfflineOdViewModel is shown.
            Assert.Null(Shown<NewOfflineOdViewModel>());
            Assert.Equal("SolvedWorkaround", App.Server.Backend.Disturbances.Single(d => d.Id == created.Id).Status);
        }
    }
}
