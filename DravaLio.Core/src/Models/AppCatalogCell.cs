/*
 * Bindable model for one app catalog entry. The constructor copies the title, description, store
 * URL and image URL from the API model and keeps the translator for the view. Every property
 * raises a change notification only when its value actually changes. Two lazily created commands
 * set IsLayoutExtended to true or false, so the view can expand or collapse the cell;
 * ExtendedLayoutHeight is a separate settable value the view can bind alongside that flag.
 */
using System;
using System.Windows.Input;
using IO.Swagger.Model;
using Galnolio.MvvmCross.TranslatePlugin;
using MvvmCross.Core.ViewModels;

namespace DravaLio.Core.Models
{
    public class AppCatalogCell : MvxNotifyPropertyChanged
    {
        private ITranslatePlugin translator;

        /// <summary>
        /// The translator is set once in the constructor; the private setter still notifies, though
        /// no listener can be attached at that point.
        /// </summary>
        public ITranslatePlugin Translator { get { return translator; } private set { if (object.Equals(translator, value)) { return; } translator = value; RaisePropertyChanged("Translator"); } }

        private string appCatalogTitle;

        /// <summary>
        /// The comparison ignores case, so a new value that differs only in letter case is not
        /// stored and raises no notification; the description and both URLs follow the same rule.
        /// </summary>
        public string AppCatalogTitle { get { return appCatalogTitle; } private set { if (string.Equals(appCatalogTitle, value, StringComparison.OrdinalIgnoreCase)) { return; } appCatalogTitle = value; RaisePropertyChanged("AppCatalogTitle"); } }

        private string appCatalogDsc;

        public string AppCatalogDsc { get { return appCatalogDsc; } private set { if (string.Equals(appCatalogDsc, value, StringComparison.OrdinalIgnoreCase)) { return; } appCatalogDsc = value; RaisePropertyChanged("AppCatalogDsc"); } }

        private string appCatalogStoreUrl;

        public string AppCatalogStoreUrl { get { return appCatalogStoreUrl; } private set { if (string.Equals(appCatalogStoreUrl, value, StringComparison.OrdinalIgnoreCase)) { return; } appCatalogStoreUrl = value; RaisePropertyChanged("AppCatalogStoreUrl"); } }

        private string appCatalogImageUrl;

        public string AppCatalogImageUrl { get { return appCatalogImageUrl; } private set { if (string.Equals(appCatalogImageUrl, value, StringComparison.OrdinalIgnoreCase)) { return; } appCatalogImageUrl = value; RaisePropertyChanged("AppCatalogImageUrl"); } }

        private bool isLayoutExtended;

        public bool IsLayoutExtended { get { return isLayoutExtended; } set { if (isLayoutExtended == value) { return; } isLayoutExtended = value; RaisePropertyChanged("IsLayoutExtended"); } }

        private float? extendedLayoutHeight;

        /// <summary>
        /// object.Equals on the nullable floats treats two nulls as equal, so assigning null to a
        /// null height raises nothing.
        /// </summary>
        public float? ExtendedLayoutHeight { get { return extendedLayoutHeight; } set { if (Equals(extendedLayoutHeight, value)) { return; } extendedLayoutHeight = value; RaisePropertyChanged("ExtendedLayoutHeight"); } }

        private ICommand selectedMoreCommand;

        public ICommand SelectedMoreCommand
        {
            get
            {
                // Created on first read and then cached, so every binding gets the same command
                // instance; the less command below works the same way.
                selectedMoreCommand = selectedMoreCommand ?? new MvxCommand(OnMore);
                return selectedMoreCommand;
            }
        }

        private ICommand selectedLessCommand;

        public ICommand SelectedLessCommand
        {
            get
            {
                selectedLessCommand = selectedLessCommand ?? new MvxCommand(OnLess);
                return selectedLessCommand;
            }
        }

        /// <summary>
        /// The model must be non-null. Its values are copied, so later changes to the model's
        /// properties do not reach the cell.
        /// </summary>
        public AppCatalogCell(AppCatalogGetAllItemModel model, ITranslatePlugin translator)
        {
            this.Translator = translator;
            this.AppCatalogTitle = model.Title;
            this.AppCatalogDsc = model.Description;
            this.AppCatalogStoreUrl = model.StoreUrl;
            this.AppCatalogImageUrl = model.ImageUrl;
        }

        private void OnMore()
        {
            this.IsLayoutExtended = true;
        }

        private void OnLess()
        {
            this.IsLayoutExtended = false;
        }
    }
}
