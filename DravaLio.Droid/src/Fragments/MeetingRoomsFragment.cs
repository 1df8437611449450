/*
 * Meeting rooms screen fragment that inflates a bound layout and feeds a circular seek bar's
 * progress into the view model by hand. Each call to OnCreateView looks the bar up in the new view
 * and subscribes to it. From then on, every reported progress change is copied into
 * ProgressSlider.
 */
namespace DravaLio.Droid.Fragments
{
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using DravaLio.Core.ViewModels;
    using DravaLio.Droid.Controls;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Droid.Shared.Attributes;
    using SeekArc.Droid;

    [Register("dravalio.droid.fragments.MeetingRoomsFragment")]
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class MeetingRoomsFragment : DravaLioBaseFragment<MeetingRoomsViewModel>
    {
        public const string TAG = "MeetingRoomsFragmentTag";

        private CircularSeekBar seekbar;

        public override string UniqueImmutableCacheTag
        {
            get { return TAG; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.BindingInflate(Resource.Layout.meetingrooms_screen, null);

            // The layout must contain a CircularSeekBar with the id seekArc for the handler to be
            // attached.
            this.seekbar = view.FindViewById<CircularSeekBar>(Resource.Id.seekArc);
            this.seekbar.ProgressChanged += Seekbar_ProgressChanged;

            return view;
        }

        private void Seekbar_ProgressChanged(object sender, SeekArc.Droid.SeekArcProgressChangedEventArgs e)
        {
            // Copies each reported progress value into the view model.
            this.CurrentViewModel.ProgressSlider = e.Progress;
        }
    }
}
