using System.Linq;
using MvvmCross.Droid.Views;

namespace Galnolio.MvvmCross.Core.Droid
{
    /// <summary>
    /// Handles BackToViewModelHint for the Android presenter (added with AddPresentationHintHandler): with ToViewModel,
    /// every activity above the topmost one of ToViewModel closes; without, the topmost activity of ViewModelToClose
    /// closes; a ToViewModel that no activity holds leaves the hint unhandled. Tabs are not used on Android.
    /// </summary>
    public static class BackToViewModelHintHandler
    {
        public static bool Handle(BackToViewModelHint hint)
        {
            var hosts = MvxAndroidViewPresenter.Hosts();
            if (hint.ToViewModel != null && hosts.All(a => a.ViewModel?.GetType() != hint.ToViewModel))
                return false;
            var closing = hint.ToViewModel == null
                ? hosts.Where(a => a.ViewModel?.GetType() == hint.ViewModelToClose).Take(1)
                : hosts.TakeWhile(a => a.ViewModel?.GetType() != hint.ToViewModel);
            foreach (var activity in closing.ToList())
                activity.Close(activity.ViewModel);
            return true;
        }
    }
}
