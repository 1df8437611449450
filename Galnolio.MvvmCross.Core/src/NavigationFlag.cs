namespace Galnolio.MvvmCross.Core
{
    /// <summary>
    /// Navigation flag.
    /// </summary>
    public enum NavigationFlag
    {
        /// <summary>
        /// The names of these values are the keys written into the presentation bundle, so renaming
        /// one changes the key the presenter must read.
        /// </summary>
        LikeModal = 1,
        CanRestore = 2,
        TabId = 3
    }
}
