// Stands in for MvvmCross 5: view model requests, bundles and presentation hints handed to the view presenter.
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            this.Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; private set; }
    }

    public class MvxPresentationHint
    {
    }

    /// <summary>
    /// What a view is asked to show. ViewModelInstance is set when the view model was loaded before
    /// the request was made (navigation service); otherwise the view loads it through IMvxViewModelLoader.
    /// </summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null)
        {
            this.ViewModelType = viewModelType;
            this.ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
            this.PresentationValues = presentationBundle?.Data ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; set; }

        public IDictionary<string, string> ParameterValues { get; set; }

        public IDictionary<string, string> PresentationValues { get; set; }

        public IMvxViewModel ViewModelInstance { get; set; }
    }
}
