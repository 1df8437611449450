// Stands in for MvvmCross 5: the view presenter the platform implements, and the route every view request takes to it.
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void ChangePresentation(MvxPresentationHint hint);

        void Close(IMvxViewModel viewModel);
    }

    internal static class MvxViewDispatch
    {
        /// <summary>Through the registered main thread dispatcher, or at once when none is registered.</summary>
        public static void OnMainThread(Action action)
        {
            if (Mvx.CanResolve<IMvxMainThreadDispatcher>())
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(action);
            else
                action();
        }

        /// <summary>The presenter is resolved on the main thread, when the request runs.</summary>
        public static void ToPresenter(Action<IMvxViewPresenter> request) =>
            OnMainThread(() => request(Mvx.Resolve<IMvxViewPresenter>()));
    }
}
