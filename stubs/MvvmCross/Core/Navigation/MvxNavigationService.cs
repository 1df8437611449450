// Stands in for MvvmCross 5: the navigation service.
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;

namespace MvvmCross.Core.Navigation
{
    public interface IMvxNavigationService
    {
        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;

        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewModelLoader loader;

        public MvxNavigationService(IMvxViewModelLoader loader)
        {
            this.loader = loader;
        }

        /// <summary>Loads the view model here and hands the presenter a request carrying it (ViewModelInstance).</summary>
        public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            request.ViewModelInstance = this.loader.LoadViewModel(request, null);
            MvxViewDispatch.ToPresenter(p => p.Show(request));
            return Task.CompletedTask;
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            MvxViewDispatch.ToPresenter(p => p.Close(viewModel));
            return Task.FromResult(true);
        }
    }
}
