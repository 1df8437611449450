using System;

namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Progress indicator.
    /// </summary>
    public interface IProgressIndicator
    {       
        /// <summary>
        /// Show this instance.
        /// </summary>
        void Show ();

        /// <summary>
        /// Hide this instance.
        /// </summary>
        void Hide ();
    }
}
