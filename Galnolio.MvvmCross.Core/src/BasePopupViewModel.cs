using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;

namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Base popup view model base.
    /// </summary>
    public class BasePopupViewModel : MvxNotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Field behind IsShown; only the setter raises change notification.
        /// </summary>
        private bool isShown;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsShown {
            get {
                return this.isShown;
            }
            set {
                // The change is raised even when the value is the same, so bound views are told
                // again.
                this.isShown = value;
                RaisePropertyChanged (() => this.IsShown);
            }
        }
        #endregion

        #region Constructors
        public BasePopupViewModel ()
        {
        }
        #endregion
    }
}
