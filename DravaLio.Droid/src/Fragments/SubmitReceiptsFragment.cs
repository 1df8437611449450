/*
 * Receipt submission screen whose image grid grows with the view model's selected images. After
 * each change to that collection, the grid's height is set for three images per row. The grid is
 * looked up in OnCreateView, the handler is attached in OnResume and it is removed in
 * OnDestroyView, so the grid exists before any change arrives.
 */
namespace DravaLio.Droid.Fragments
{
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using DravaLio.Core.ViewModels;
    using DravaLio.Droid.Utils;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Binding.Droid.Views;
    using MvvmCross.Droid.Shared.Attributes;

    [Register("dravalio.droid.fragments.SubmitReceiptsFragment")]
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class SubmitReceiptsFragment : DravaLioBaseFragment<SubmitReceiptsViewModel>
    {
        public const string TAG = "SubmitReceiptsFragmentTag";

        private MvxGridView grid;

        public override string UniqueImmutableCacheTag
        {
            get { return TAG; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.BindingInflate(Resource.Layout.submitreceipt_screen, null);

            // Kept for the height updates; the layout must contain an MvxGridView with the id
            // gridView.
            grid = view.FindViewById<MvxGridView>(Resource.Id.gridView);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribed on every resume and removed in OnDestroyView; the handler of an earlier
            // resume is taken off first, so repeated resumes keep just one.
            CurrentViewModel.SelectedImages.CollectionChanged -= ImageCollectionChanged;
            CurrentViewModel.SelectedImages.CollectionChanged += ImageCollectionChanged;
        }

        public override void OnDestroyView()
        {
            // Detached before the base call so that a collection change cannot resize a grid whose
            // view is being torn down.
            CurrentViewModel.SelectedImages.CollectionChanged -= ImageCollectionChanged;
            base.OnDestroyView();
        }

        private void ImageCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            int count = CurrentViewModel.SelectedImages.Count;
            // Rounds up to whole rows of three: 1 to 3 images give 1 row, 4 give 2 and 7 give 3.
            // An empty list gives (-1)/3 + 1 = 1, because integer division truncates toward zero.
            int rows = (count - 1) / 3 + 1;
            // Only the layout parameter is changed here; the new height takes effect on the next
            // layout pass.
            grid.LayoutParameters.Height = GridDimensions.SetHeight(SizeUnits.Px, rows);
        }
    }
}
