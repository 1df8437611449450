using Android.Views;
using Android.Views.InputMethods;
using Galnolio.MvvmCross.Core.Droid;
using MvvmCross.Core.ViewModels;

namespace DravaLio.Droid.Activities
{
    /// <summary>
    /// Base of the app's activities: hides the keyboard when the parent layout takes the focus.
    /// </summary>
    public class DravaLioBaseActivity<T> : BaseActivity<T>
        where T : class, IMvxViewModel
    {
        protected ViewGroup ParentLayout { get; set; }

        protected void ParentLayoutFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                HideKeyboard();
            }
        }

        protected void HideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow((CurrentFocus ?? ParentLayout).WindowToken, HideSoftInputFlags.None);
        }
    }
}
