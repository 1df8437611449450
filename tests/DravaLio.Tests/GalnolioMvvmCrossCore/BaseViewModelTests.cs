/*
 * Tests the navigation and threading helpers of BaseViewModel, calling its protected methods
 * through ProbeViewModel and recording what reaches MvvmCross. For each test the constructor
 * registers three singletons in the Mvx container: a recording presenter, a counting dispatcher
 * and a real view-model loader. Each show or close can then be checked on the presenter and
 * counted on the dispatcher. The container is global, so the class joins the Mvx collection.
 */
using System;
using System.Collections.Generic;
using Galnolio.MvvmCross.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using Xunit;

namespace DravaLio.Tests.GalnolioMvvmCrossCore
{
    [Collection("Mvx")]
    public class BaseViewModelTests
    {
        private readonly RecordingPresenter presenter = new RecordingPresenter();
        private readonly CountingDispatcher dispatcher = new CountingDispatcher();
        private readonly ProbeViewModel viewModel = new ProbeViewModel();

        public BaseViewModelTests()
        {
            Mvx.RegisterSingleton<IMvxViewPresenter>(this.presenter);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(this.dispatcher);
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
        }

        [Fact]
        public void GalnolioShowViewModelSendsTheFlagsInThePresentationValues()
        {
            // Parameters and presentation are anonymous objects turned into string dictionaries,
            // so id 7 arrives as "7".
            this.viewModel.Show(typeof(TargetViewModel), new { id = 7 }, new { Mode = "list" }, true, false);

            var request = Assert.Single(this.presenter.Shown);
            Assert.Equal(typeof(TargetViewModel), request.ViewModelType);
            Assert.Equal("7", request.ParameterValues["id"]);
            // The two bool flags join the presentation bundle as LikeModal and CanRestore in
            // bool.ToString form. Here canRestore true gives "True" and likeModal false gives
            // "False".
            Assert.Equal(new Dictionary<string, string> { { "Mode", "list" }, { "LikeModal", "False" }, { "CanRestore", "True" } }, request.PresentationValues);
            // The single dispatcher request shows that the show went through the main-thread
            // dispatcher.
            Assert.Equal(1, this.dispatcher.Requests);
        }

        [Fact]
        public void GalnolioShowViewModelWithTabIdsAddsTabIdOnlyWhenIdsAreGiven()
        {
            // Ids 1 and 3 are joined with an underscore into TabId "1_3". An empty array still
            // adds TabId, as an empty string. Null adds no TabId at all.
            this.viewModel.ShowTabs(new[] { 1, 3 });
            this.viewModel.ShowTabs(new int[0]);
            this.viewModel.ShowTabs(null);

            Assert.Equal("1_3", this.presenter.Shown[0].PresentationValues["TabId"]);
            Assert.Equal(string.Empty, this.presenter.Shown[1].PresentationValues["TabId"]);
            Assert.False(this.presenter.Shown[2].PresentationValues.ContainsKey("TabId"));
            // Even without tab ids the tab overload still sets LikeModal, to False.
            Assert.Equal("False", this.presenter.Shown[2].PresentationValues["LikeModal"]);
        }

        [Fact]
        public void GalnolioShowViewModelThrowsWhenThePresentationBundleHasAFlagName()
        {
            // A presentation bundle that reuses a flag name is refused with ArgumentException
            // before anything reaches the presenter.
            Assert.Throws<ArgumentException>(() => this.viewModel.Show(typeof(TargetViewModel), null, new { LikeModal = "True" }, false, false));
            Assert.Empty(this.presenter.Shown);
        }

        [Fact]
        public void CloseSendsABackToViewModelHintToThePresenter()
        {
            // Each close becomes a BackToViewModelHint. The type argument is the view model to
            // close, a Type is the target to go back to, tab ids go into TabsObject as "2_0", and
            // the bool sets LikeModal.
            this.viewModel.CloseTo(typeof(TargetViewModel));
            this.viewModel.CloseTabs(2, 0);
            this.viewModel.CloseModal(null);
            this.viewModel.CloseModal(typeof(TargetViewModel));

            var back = Assert.IsType<BackToViewModelHint>(this.presenter.Hints[0]);
            Assert.Equal(typeof(ProbeViewModel), back.ViewModelToClose);
            Assert.Equal(typeof(TargetViewModel), back.ToViewModel);
            Assert.Null(back.TabsObject);
            var tabs = Assert.IsType<BackToViewModelHint>(this.presenter.Hints[1]);
            Assert.Null(tabs.ToViewModel);
            Assert.Equal("2_0", tabs.TabsObject.TabId);
            // Only the two CloseModal calls set LikeModal; the plain close to a type leaves it
            // false.
            Assert.Equal((false, true, true), (back.LikeModal, ((BackToViewModelHint)this.presenter.Hints[2]).LikeModal, ((BackToViewModelHint)this.presenter.Hints[3]).LikeModal));
            // Each of the four closes goes through the dispatcher once.
            Assert.Equal(4, this.dispatcher.Requests);
        }

        [Fact]
        public void RunOnMainThreadGoesThroughTheRegisteredDispatcher()
        {
            var ran = false;

            this.viewModel.OnMain(() => ran = true);

            // The counting dispatcher runs the action at once, so ran is already true when OnMain
            // returns.
            Assert.True(ran);
            Assert.Equal(1, this.dispatcher.Requests);
        }

        [Fact]
        public void ShownViewModelIsLoadedWithItsInitParametersParsedByName()
        {
            var when = new DateTime(2024, 3, 5, 14, 30, 0);
            // The arguments are given out of Init's order and without flag. The loader matches
            // them by name and parses each string back to its type, and the missing flag arrives
            // as false.
            this.viewModel.Show(typeof(TargetViewModel), new { name = "Room A", id = 42, when, ratio = 0.5 }, null, false, false);

            // Loading the recorded request through the registered loader runs Init and then Start
            // on a new TargetViewModel.
            var loaded = (TargetViewModel)Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(this.presenter.Shown[0], null);

            Assert.Equal("42|False|Room A|" + when.ToString("o") + "|0.5|started", loaded.Received);
        }

        /// <summary>
        /// Makes BaseViewModel's protected show, close and RunOnMainThread calls public so the
        /// tests can reach them.
        /// </summary>
        private class ProbeViewModel : BaseViewModel
        {
            public void Show(Type type, object parameters, object presentation, bool canRestore, bool likeModal) =>
                this.GalnolioShowViewModel(type, parameters, presentation, canRestore, likeModal);

            public void ShowTabs(int[] ids) => this.GalnolioShowViewModel<TargetViewModel>(ids);

            public void CloseTo(Type toViewModel) => this.Close<ProbeViewModel>(toViewModel);

            public void CloseTabs(params int[] tabIds) => this.Close<ProbeViewModel>(tabIds);

            public void CloseModal(Type toViewModel)
            {
                if (toViewModel == null) this.Close<ProbeViewModel>(true);
                else this.Close<ProbeViewModel>(toViewModel, true);
            }

            public void OnMain(Action action) => this.RunOnMainThread(action);
        }

        private class TargetViewModel : BaseViewModel
        {
            public string Received { get; private set; }

            public void Init(int id, bool flag, string name, DateTime when, double ratio)
            {
                // The "o" format and the invariant culture keep the text independent of the
                // current culture, so ratio reads 0.5.
                this.Received = string.Join("|", id, flag, name, when.ToString("o"), ratio.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            public override void Start()
            {
                // Appended after Init's text, so the suffix shows that Start ran last.
                this.Received += "|started";
            }
        }

        private class RecordingPresenter : IMvxViewPresenter
        {
            public List<MvxViewModelRequest> Shown { get; } = new List<MvxViewModelRequest>();

            public List<MvxPresentationHint> Hints { get; } = new List<MvxPresentationHint>();

            public void Show(MvxViewModelRequest request) => this.Shown.Add(request);

            public void ChangePresentation(MvxPresentationHint hint) => this.Hints.Add(hint);

            /// <summary>
            /// Throws so that any close sent this way, instead of as a hint to ChangePresentation,
            /// fails the test.
            /// </summary>
            public void Close(IMvxViewModel viewModel) => throw new NotSupportedException();
        }

        private class CountingDispatcher : IMvxMainThreadDispatcher
        {
            public int Requests { get; private set; }

            /// <summary>
            /// Counts each request and runs the action synchronously on the calling thread, so its
            /// effects are visible as soon as the call returns.
            /// </summary>
            public void RequestMainThreadAction(Action action)
            {
                this.Requests++;
                action();
            }
        }
    }
}
