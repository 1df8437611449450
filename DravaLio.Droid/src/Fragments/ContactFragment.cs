/*
 * Screen fragment for contacts, shown in the main view model's content frame with a bound layout
 * and the shared lifecycle forwarding of DravaLioBaseFragment. When the fragment is destroyed it
 * also runs the view model's screen-destroy command.
 */
namespace DravaLio.Droid.Fragments
{
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using DravaLio.Core.Services;
    using DravaLio.Core.ViewModels;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Droid.Shared.Attributes;

    [Register("dravalio.droid.fragments.ContactFragment")]
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class ContactFragment : DravaLioBaseFragment<ContactViewModel>
    {
        public const string TAG = "ContactFragmentTag";

        public override string UniqueImmutableCacheTag
        {
            get { return TAG; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return inflater.BindingInflate(Resource.Layout.contact_screen, null);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Runs after the base cleanup, so the view model gets a final notice that the screen
            // is gone; the command receives null as its parameter.
            this.CurrentViewModel.DestroyScreenCommand.Execute(null);
        }
    }
}
