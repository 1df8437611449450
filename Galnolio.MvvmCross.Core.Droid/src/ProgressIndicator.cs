using Android.App;

namespace Galnolio.MvvmCross.Core.Droid
{
    /// <summary>
    /// A busy dialog over the activity that the user cannot dismiss; IsVisible shows and hides it.
    /// </summary>
    public class ProgressIndicator : Dialog
    {
        public ProgressIndicator(Activity activity) : base(activity)
        {
            SetCancelable(false);
        }

        public bool IsVisible
        {
            get { return IsShowing; }
            set
            {
                if (value)
                    Show();
                else
                    Dismiss();
            }
        }
    }
}
