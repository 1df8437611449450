/*
 * Base for the screen fragments. It ties a progress indicator to the view model's ProgressView
 * state and forwards create, resume and pause to the view model's OnCreate, OnResume and
 * OnSuspend.
 */
namespace DravaLio.Droid.Fragments
{
    using Android.OS;
    using Android.Views;
    using DravaLio.Core.ViewModels;
    using Galnolio.MvvmCross.Core;
    using Galnolio.MvvmCross.Core.Droid;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Droid.Support.V4;

    public class DravaLioBaseFragment<T> : MvxFragment<T>
        where T : class, IMvxViewModel
    {
        protected T CurrentViewModel => this.ViewModel;

        protected ProgressIndicator ProgressIndicator { get; set; }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            this.ProgressIndicator = new ProgressIndicator(this.Activity);

            // The set is typed against BaseViewModel, so T's view model must derive from it; each
            // lifecycle call here casts to the same type.
            var bindings = this.CreateBindingSet<DravaLioBaseFragment<T>, BaseViewModel>();
            bindings.Bind(this.ProgressIndicator).For(x => x.IsVisible).To(vm => vm.ProgressView.IsShown);
            // Applied before OnCreate runs, so any progress state changed during OnCreate already
            // reaches the indicator.
            bindings.Apply();

            (this.ViewModel as BaseViewModel).OnCreate();
        }

        public override void OnResume()
        {
            base.OnResume();

            (this.ViewModel as BaseViewModel).OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();

            (this.ViewModel as BaseViewModel).OnSuspend();
        }
    }
}
