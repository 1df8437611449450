/*
 * Shows the meeting room booking screen as a bound, non-cancelable alert dialog and relays the
 * fragment's lifecycle to its view model. Creating the dialog calls OnCreate, resume calls
 * OnResume and pause calls OnSuspend.
 */
namespace DravaLio.Droid.Dialogs
{
    using Android.App;
    using Android.OS;
    using Android.Runtime;
    using DravaLio.Core.ViewModels;
    using DravaLio.Droid.Fragments;
    using Galnolio.MvvmCross.Core;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Droid.Shared.Attributes;
    using MvvmCross.Droid.Support.V4;

    [Register("BookingMeetingRoomDialog")]
    [MvxFragment(typeof(MainViewModel), -1, false)]
    public class BookingMeetingRoomDialog : MvxDialogFragment<BookingMeetingRoomViewModel>
    {
        public const string TAG = "BookingMeetingRoomDialogTag";

        /// <summary>
        /// A fixed tag for the fragment cache, the same for every instance of this dialog.
        /// </summary>
        public override string UniqueImmutableCacheTag
        {
            get { return TAG; }
        }

        public override Dialog OnCreateDialog(Bundle savedState)
        {
            // Must run before BindingInflate, which needs the binding context to tie the inflated
            // view to the view model.
            this.EnsureBindingContextSet(savedState);

            (this.ViewModel as BaseViewModel).OnCreate();

            // Back presses and touches outside the dialog do not close it.
            this.Cancelable = false;
            var view = this.BindingInflate(Resource.Layout.bookingmeetingroom_alert, null);
            // The dialog takes its look from the custom dialog theme and shows the bound layout as
            // its entire content.
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this.Context, Resource.Style.MyDialogTheme);
            builder.SetView(view);

            return builder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();

            (this.ViewModel as BaseViewModel).OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();

            (this.ViewModel as BaseViewModel).OnSuspend();
        }
    }
}
