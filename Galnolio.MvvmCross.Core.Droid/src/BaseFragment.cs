/*
 * Does for a fragment what the activity base does. Once the host activity exists, it builds the
 * progress indicator on that activity, binds the indicator's visibility to ProgressView.IsShown
 * and calls the view model's OnCreate. Resume and pause are passed on as OnResume and OnSuspend.
 */
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Core.Droid;

namespace Galnolio.MvvmCross.Core.Droid
{
    public class BaseFragment<T> : MvxFragment
                                    where T : class, IMvxViewModel
    {
        /// <summary>
        /// The untyped ViewModel is cast here, so this gives null when the view model is not a T.
        /// </summary>
        protected T CurrentViewModel => ViewModel as T;
        protected ProgressIndicator ProgressIndicator { get; set; }
		
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			
			// The indicator is made here rather than earlier because it needs the host Activity.
			ProgressIndicator = new ProgressIndicator(Activity);

			var set = this.CreateBindingSet<BaseFragment<T>, BaseViewModel>();
			set.Bind(ProgressIndicator)
			    .For(x => x.IsVisible)
			    .To(vm => vm.ProgressView.IsShown);
			set.Apply();

            (ViewModel as BaseViewModel).OnCreate();
		}

        public override void OnResume()
        {
            base.OnResume();
            (ViewModel as BaseViewModel).OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            (ViewModel as BaseViewModel).OnSuspend();
        }
    }
}
