/*
 * Shows a progress indicator whose visibility follows the view model's ProgressView.IsShown, and
 * passes the activity's create, resume and pause steps to the view model's OnCreate, OnResume and
 * OnSuspend. Each step runs after the base class has handled it.
 */
using Android.OS;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Core.Droid;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace Galnolio.MvvmCross.Core.Droid
{
    public class BaseActivity<T> : MvxCachingFragmentCompatActivity<T>
                                    where T : class, IMvxViewModel
    {
        protected T CurrentViewModel => ViewModel;
        protected ProgressIndicator ProgressIndicator { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The indicator has to exist before the binding set below can target it.
            ProgressIndicator = new ProgressIndicator(this);

            // The binding source is typed as BaseViewModel, so any change to ProgressView.IsShown
            // sets IsVisible once Apply has been called.
            var set = this.CreateBindingSet<BaseActivity<T>, BaseViewModel>();
            set.Bind(ProgressIndicator)
                .For(x => x.IsVisible)
                .To(vm => vm.ProgressView.IsShown);
            set.Apply();

            (ViewModel as BaseViewModel).OnCreate();
        }

        protected override void OnResume()
        {
            base.OnResume();
            (ViewModel as BaseViewModel).OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            (ViewModel as BaseViewModel).OnSuspend();
        }
    }
}
