namespace Galnolio.MvvmCross.TranslatePlugin
{
    /// <summary>
    /// The app's texts by key; a key with no text gives the key itself.
    /// </summary>
    public interface ITranslatePlugin
    {
        string GetText(string key);

        /// <summary>
        /// The text with its {0}, {1}... filled from args by string.Format.
        /// </summary>
        string GetText(string key, params object[] args);
    }
}
