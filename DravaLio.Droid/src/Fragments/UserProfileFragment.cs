/*
 * User profile screen fragment, shown in the main view model's content frame. It inflates a bound
 * layout and relies on DravaLioBaseFragment for lifecycle forwarding and the progress indicator.
 */
namespace DravaLio.Droid.Fragments
{
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using DravaLio.Core.ViewModels;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Droid.Shared.Attributes;

    [Register("dravalio.droid.fragments.UserProfileFragment")]
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class UserProfileFragment : DravaLioBaseFragment<UserProfileViewModel>
    {
        public const string TAG = "UserProfileFragmentTag";

        public override string UniqueImmutableCacheTag
        {
            get { return TAG; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The base result is discarded; the layout is inflated with no parent, and this bound
            // view becomes the fragment's view.
            return inflater.BindingInflate(Resource.Layout.userprofile_screen, null);
        }
    }
}
