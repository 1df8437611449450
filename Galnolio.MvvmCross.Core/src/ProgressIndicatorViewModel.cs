using System;

namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Progress indicator view model.
    /// </summary>
    public class ProgressIndicatorViewModel : BasePopupViewModel, IProgressIndicator
    {
        #region Methods
        /// <summary>
        /// Show this instance.
        /// </summary>
        public void Show()
        {
            // Setting IsShown raises PropertyChanged, which is what the bound view reacts to.
            this.IsShown = true;
        }

        /// <summary>
        /// Hide this instance.
        /// </summary>
        public void Hide()
        {
            // Hiding also goes through IsShown, so Show and Hide can be called in any order.
            this.IsShown = false;
        }
        #endregion
    }
}
