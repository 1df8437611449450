/*
 * Shows the new offline OD form for NewOfflineOdViewModel and listens to the scroll view's focus
 * changes only while the activity is started.
 */
using Android.Support.V7.Widget;
using DravaLio.Core.ViewModels;
using Android.Views;
using Android.App;

namespace DravaLio.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NewOfflineOdActivity : DravaLioBaseActivity<NewOfflineOdViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_new_offline_od);

            // ParentLayout must be set here before OnStart subscribes to it, or that subscription
            // would throw.
            ParentLayout = FindViewById<ViewGroup>(Resource.Id.scrollView);
        }

        protected override void OnStart()
        {
            base.OnStart();

            ParentLayout.FocusChange += ParentLayoutFocusChange;
        }

        protected override void OnStop()
        {
            base.OnStop();

            // Unsubscribing here matches OnStart, so restarts never add the handler twice.
            ParentLayout.FocusChange -= ParentLayoutFocusChange;
        }
    }
}
