// Stands in for MvvmCross 5: view models, their Init/Start lifecycle and the view requests they make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Core.Platform;
using MvvmCross.Core.Views;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        void Init(IMvxBundle parameters);

        void Start();
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        /// <summary>
        /// Calls each public Init method the view model declares, every parameter parsed from the
        /// bundle entry of the same name (invariant culture); a missing entry gives the default.
        /// </summary>
        public void Init(IMvxBundle parameters)
        {
            var methods = this.GetType().GetMethods()
                .Where(m => m.Name == "Init" && !m.IsStatic && m.GetParameters().All(p => p.ParameterType != typeof(IMvxBundle)));
            foreach (var method in methods)
                method.Invoke(this, method.GetParameters().Select(p => Parse(parameters.Data, p.Name, p.ParameterType)).ToArray());
        }

        public virtual void Start()
        {
        }

        private static object Parse(IDictionary<string, string> data, string name, Type type)
        {
            string text;
            if (data.TryGetValue(name, out text) && text != null)
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        protected void ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel =>
            this.ShowViewModel(typeof(TViewModel), parameterValuesObject, presentationBundle);

        /// <summary>The parameters go as text (ToSimplePropertyDictionary); the view loads the view model.</summary>
        protected void ShowViewModel(Type viewModelType, object parameterValuesObject = null, IMvxBundle presentationBundle = null)
        {
            var request = new MvxViewModelRequest(viewModelType, new MvxBundle(parameterValuesObject.ToSimplePropertyDictionary()), presentationBundle);
            MvxViewDispatch.ToPresenter(p => p.Show(request));
        }

        protected void Close(IMvxViewModel viewModel) => MvxViewDispatch.ToPresenter(p => p.Close(viewModel));

        protected void ChangePresentation(MvxPresentationHint hint) => MvxViewDispatch.ToPresenter(p => p.ChangePresentation(hint));

        protected void InvokeOnMainThread(Action action) => MvxViewDispatch.OnMainThread(action);
    }
}
