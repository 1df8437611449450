/*
 * Exercises BaseActivity, BaseFragment, the BackToViewModelHint handler and DroidNotificator
 * through a real MvxAndroidViewPresenter. The counting view models record how often OnCreate,
 * OnResume and OnSuspend run, which shows how the views forward their lifecycle. The tests read
 * the activity stack and the list of shown dialogs. Each test starts and ends by finishing every
 * activity and clearing the dialogs. Before anything is presented, the constructor registers a
 * dispatcher, a loader and a top-activity tracker in the Mvx container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Core.Droid;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;
using Xunit;

namespace DravaLio.Tests.GalnolioMvvmCrossCoreDroid
{
    public class CountingViewModel : BaseViewModel
    {
        /// <summary>
        /// Public counters that the tests compare as (Created, Resumed, Suspended) tuples.
        /// </summary>
        public int Created, Resumed, Suspended;

        public override void OnCreate() => Created++;

        public override void OnResume() => Resumed++;

        public override void OnSuspend() => Suspended++;
    }

    public class ScreenViewModel : CountingViewModel
    {
    }

    public class OtherViewModel : CountingViewModel
    {
    }

    public class PartViewModel : CountingViewModel
    {
    }

    public class ScreenActivity : BaseActivity<ScreenViewModel>
    {
        /// <summary>
        /// Exposes the protected ProgressIndicator so a test can look for it among the shown
        /// dialogs.
        /// </summary>
        public ProgressIndicator Indicator => ProgressIndicator;
    }

    public class OtherActivity : BaseActivity<OtherViewModel>
    {
    }

    /// <summary>
    /// Places this fragment in ScreenActivity under id 1. Showing PartViewModel therefore opens
    /// that activity, and the test finds the fragment by id 1.
    /// </summary>
    [MvxFragment(typeof(ScreenViewModel), 1)]
    public class PartFragment : BaseFragment<PartViewModel>
    {
        public ProgressIndicator Indicator => ProgressIndicator;
    }

    /// <summary>Uses the Mvx container and the device's activity stack and dialogs.</summary>
    [Collection("Mvx")]
    public class DroidViewTests : IDisposable
    {
        private readonly MvxAndroidViewPresenter presenter = new MvxAndroidViewPresenter();

        public DroidViewTests()
        {
            Clear();
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            // Registers the handler that turns a BackToViewModelHint into finishing activities.
            presenter.AddPresentationHintHandler<BackToViewModelHint>(BackToViewModelHintHandler.Handle);
        }

        public void Dispose() => Clear();

        private static void Clear()
        {
            // The stack is copied first, so the loop does not walk a list that shrinks as each
            // activity finishes.
            Activity.Stack.ToList().ForEach(a => a.Finish());
            Dialog.Shown.Clear();
        }

        [Fact]
        public void BaseActivityForwardsItsLifecycleAndShowsTheIndicatorWhileTheViewModelIsBusy()
        {
            presenter.Show(new MvxViewModelRequest(typeof(ScreenViewModel)));
            var screen = (ScreenActivity)Activity.Top;
            var viewModel = screen.ViewModel;
            // Showing creates and resumes the view model once and does not suspend it.
            Assert.Equal((1, 1, 0), (viewModel.Created, viewModel.Resumed, viewModel.Suspended));

            // Showing the view model's ProgressView puts the activity's indicator among the shown
            // dialogs; hiding it removes it.
            viewModel.ProgressView.Show();
            Assert.Contains(screen.Indicator, Dialog.Shown);
            viewModel.ProgressView.Hide();
            Assert.Empty(Dialog.Shown);

            // Opening another activity suspends the first. Closing that one brings the first back
            // on top and resumes it again, hence (1, 2, 1).
            presenter.Show(new MvxViewModelRequest(typeof(OtherViewModel)));
            presenter.Close(((OtherActivity)Activity.Top).ViewModel);

            Assert.Same(screen, Activity.Top);
            Assert.Equal((1, 2, 1), (viewModel.Created, viewModel.Resumed, viewModel.Suspended));
        }

        [Fact]
        public void BaseFragmentInItsHostActivityForwardsItsLifecycleAndBindsTheIndicator()
        {
            presenter.Show(new MvxViewModelRequest(typeof(PartViewModel)));
            var host = (ScreenActivity)Activity.Top;
            var part = (PartFragment)host.SupportFragmentManager.FindFragmentById(1);
            var viewModel = (PartViewModel)part.ViewModel;
            Assert.Equal((1, 1, 0), (viewModel.Created, viewModel.Resumed, viewModel.Suspended));

            viewModel.ProgressView.Show();
            // Inside the fragment, the indicator bound to ProgressView reports itself visible.
            Assert.True(part.Indicator.IsVisible);

            // Finishing the host activity suspends the fragment's view model.
            host.Finish();
            Assert.Equal((1, 1, 1), (viewModel.Created, viewModel.Resumed, viewModel.Suspended));
        }

        [Fact]
        public void BackToViewModelHintClosesTheActivitiesAboveItsTargetOrTheOneToClose()
        {
            presenter.Show(new MvxViewModelRequest(typeof(ScreenViewModel)));
            presenter.Show(new MvxViewModelRequest(typeof(OtherViewModel)));
            presenter.Show(new MvxViewModelRequest(typeof(OtherViewModel)));

            // With only a view model to close, the top OtherActivity finishes, leaving
            // ScreenActivity and one OtherActivity.
            presenter.ChangePresentation(new BackToViewModelHint(typeof(OtherViewModel)));
            Assert.Equal(new[] { typeof(ScreenActivity), typeof(OtherActivity) }, Activity.Stack.Select(a => a.GetType()));

            // A target that no activity holds closes nothing.
            presenter.ChangePresentation(new BackToViewModelHint(typeof(OtherViewModel), typeof(PartViewModel)));
            Assert.Equal(2, Activity.Stack.Count);

            // With ScreenViewModel as target, every activity above it finishes.
            presenter.ChangePresentation(new BackToViewModelHint(typeof(OtherViewModel), typeof(ScreenViewModel)));
            Assert.IsType<ScreenActivity>(Assert.Single(Activity.Stack));
        }

        [Fact]
        public void NotificatorButtonsItemsAndInputRunTheirActions()
        {
            var notificator = new DroidNotificator();
            var ran = new List<string>();

            // The two-button alert is not cancelable. Pressing the positive button runs the accept
            // action and dismisses the dialog.
            notificator.ShowAlert("Title", "Message", "Cancel", "OK", () => ran.Add("cancel"), () => ran.Add("accept"));
            var alert = (AlertDialog)Dialog.Shown.Last();
            Assert.False(alert.Cancelable);
            alert.GetButton((int)DialogButtonType.Positive).PerformClick();
            Assert.Empty(Dialog.Shown);

            notificator.ShowTextAlert("Name?", "Cancel", () => ran.Add("cancel"), text => ran.Add(text));
            alert = (AlertDialog)Dialog.Shown.Last();
            ((EditText)alert.View).Text = "Ann";
            alert.GetButton((int)DialogButtonType.Negative).PerformClick();

            notificator.ShowAlert("Pick", null, new Dictionary<string, Action> { { "a", () => ran.Add("a") }, { "b", () => ran.Add("b") } });
            ((AlertDialog)Dialog.Shown.Last()).ClickItem(1);

            notificator.ShowAlert("No connection");
            // An alert given only a message stays cancelable.
            Assert.True(((AlertDialog)Dialog.Shown.Last()).Cancelable);
            Assert.Equal(new[] { "accept", "Ann", "cancel", "b" }, ran);
        }
    }
}
