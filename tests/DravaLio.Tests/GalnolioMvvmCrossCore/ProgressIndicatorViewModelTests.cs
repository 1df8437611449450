/*
 * Checks that Show and Hide set IsShown and raise PropertyChanged for IsShown on every call,
 * including a repeated Show that leaves the value unchanged.
 */
using System.Collections.Generic;
using Galnolio.MvvmCross.Core;
using Xunit;

namespace DravaLio.Tests.GalnolioMvvmCrossCore
{
    public class ProgressIndicatorViewModelTests
    {
        [Fact]
        public void ShowAndHideSetIsShownAndAlwaysNotify()
        {
            var progress = new ProgressIndicatorViewModel();
            var raised = new List<string>();
            progress.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            progress.Show();
            Assert.True(progress.IsShown);
            // A second Show while already shown still raises the event, giving three notifications
            // for three calls.
            progress.Show();
            progress.Hide();

            Assert.False(progress.IsShown);
            Assert.Equal(new[] { "IsShown", "IsShown", "IsShown" }, raised);
        }
    }
}
