/*
 * Screen fragment for the app catalog, shown in the main view model's content frame. It inflates
 * its layout with bindings and takes lifecycle forwarding and the progress indicator from
 * DravaLioBaseFragment.
 */
namespace DravaLio.Droid.Fragments
{
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using DravaLio.Core.ViewModels;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Droid.Shared.Attributes;

    [Register("dravalio.droid.fragments.AppCatalogFragment")]
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class AppCatalogFragment : DravaLioBaseFragment<AppCatalogViewModel>
    {
        public const string TAG = "AppCatalogFragmentTag";

        public override string UniqueImmutableCacheTag
        {
            get { return TAG; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The base result is discarded and the layout is inflated with no parent; the bound
            // view returned here becomes the fragment's view.
            return inflater.BindingInflate(Resource.Layout.appcatalog_screen, null);
        }
    }
}
