// Stands in for MvvmCross 5: the view model loader (construct through IoC, Init with the request's parameters, Start).
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>Returns the request's ViewModelInstance when it has one; savedState is not used.</summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            if (request.ViewModelInstance != null)
                return request.ViewModelInstance;
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            viewModel.Init(new MvxBundle(request.ParameterValues));
            viewModel.Start();
            return viewModel;
        }
    }
}
