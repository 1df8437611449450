using System;

namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Timer.
    /// </summary>
    public interface ITimer
    {
        #region Atributes
        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        /// <value>The interval.</value>
        double Interval { get; set; }

        /// <summary>
        /// Gets or sets the on tick.
        /// </summary>
        /// <value>The on tick.</value>
        Action OnTick { get; set; }
        #endregion
        #region Methods

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start ();

        /// <summary>
        /// Stop this instance.
        /// </summary>
        void Stop ();

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        void Dispose();
        #endregion
    }
}
