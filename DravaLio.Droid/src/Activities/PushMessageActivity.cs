/*
 * Shows push-message details for PushMessageViewModel, handling scroll-view focus changes and
 * clicks on a send layer only while the activity is started. Both views are found in OnCreate and
 * used by the OnStart and OnStop pair.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using DravaLio.Core.ViewModels;
using System;
using Android.Views;

namespace DravaLio.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PushMessageActivity : DravaLioBaseActivity<PushMessageViewModel>
    {
        private FrameLayout btnSend;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_pm_details);

            ParentLayout = FindViewById<ViewGroup>(Resource.Id.scrollView);
            // A FrameLayout serves as the send button.
            btnSend = FindViewById<FrameLayout>(Resource.Id.layer_send_push_message);
        }

        protected override void OnStart()
        {
            base.OnStart();

            ParentLayout.FocusChange += ParentLayoutFocusChange;
            btnSend.Click += Send;
        }

        protected override void OnStop()
        {
            base.OnStop();

            ParentLayout.FocusChange -= ParentLayoutFocusChange;
            // Detaching both handlers matches OnStart, so repeated start and stop cycles never
            // stack duplicate handlers.
            btnSend.Click -= Send;
        }

        private void Send(object sender, EventArgs eventArgs)
        {
            // Hiding the keyboard is the click's only effect in this activity.
            HideKeyboard();
        }
    }
}
