/*
 * Hosts the main screen for MainViewModel and overrides MvvmCross presentation so that
 * BookingMeetingRoomViewModel appears as a dialog fragment instead of through the default path.
 * Show and Close are tied together by BookingMeetingRoomDialog.TAG: Show attaches the dialog under
 * that tag, and Close finds it by the same tag and dismisses it. Every other view model falls
 * through to the base activity.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using DravaLio.Core.ViewModels;
using DravaLio.Droid.Dialogs;
using DravaLio.Droid.Fragments;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using Android.Support.V4.App;
using System;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace DravaLio.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : DravaLioBaseActivity<MainViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_main);
        }

        public override bool Show(MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentAttribute fragmentAttribute)
        {
            if(request.ViewModelType == typeof(BookingMeetingRoomViewModel))
            {
                var fragmentTransaction = SupportFragmentManager.BeginTransaction();
                // Any earlier booking dialog is removed in the same transaction, so only one copy
                // is ever attached.
                Android.Support.V4.App.Fragment prev = this.SupportFragmentManager.FindFragmentByTag(BookingMeetingRoomDialog.TAG);
                if (prev != null)
                    fragmentTransaction.Remove(prev);
                fragmentTransaction.AddToBackStack(null);

                // The view model is built from the request with no saved state; the `as` cast
                // gives null if another type comes back.
                var bookingViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null) as BookingMeetingRoomViewModel;

                var dialog = new BookingMeetingRoomDialog();
                dialog.ViewModel = bookingViewModel;
                // Show with a transaction commits it, so the removal, the back-stack entry and the
                // add take effect together.
                dialog.Show(fragmentTransaction, BookingMeetingRoomDialog.TAG);

                // Returning true marks the request handled, which skips the base presentation.
                return true;
            }
            return base.Show(request, bundle, fragmentType, fragmentAttribute);
        }

        public override bool Close(IMvxViewModel viewModel)
        {
            if (viewModel is BookingMeetingRoomViewModel)
            {
                var dialog = (MvvmCross.Droid.Support.V4.MvxDialogFragment)this.SupportFragmentManager.FindFragmentByTag(BookingMeetingRoomDialog.TAG);
                // Closing with no dialog present does nothing but is still reported as handled.
                dialog?.Dismiss();
                return true;
            }

            return base.Close(viewModel);
        }
    }
}
