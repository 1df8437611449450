/*
 * The constructor fills the dictionary once and later lookups never read the resource again, so a
 * change of UI culture after construction has no effect.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Galnolio.MvvmCross.TranslatePlugin
{
    /// <summary>
    /// Reads the texts embedded in the assembly as "Texts.{language}.txt" (Key=Value lines), in the
    /// current UI culture's language when the assembly has it, else in the default language.
    /// </summary>
    public class TranslatePlugin : ITranslatePlugin
    {
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public TranslatePlugin(AssemblyName assemblyName, string defaultLanguage)
        {
            var assembly = Assembly.Load(assemblyName);
            // Resource names are matched exactly as built, so "de" looks for "Texts.de.txt". When
            // neither resource exists, the dictionary stays empty and every key comes back
            // unchanged.
            var stream = assembly.GetManifestResourceStream("Texts." + CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".txt")
                ?? assembly.GetManifestResourceStream("Texts." + defaultLanguage + ".txt");
            if (stream == null)
                return;
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var split = line.IndexOf('=');
                    // The check split > 0 skips lines with no '=' and lines that start with one.
                    // Only the first '=' splits, so "A=b=c" maps A to "b=c", and a repeated key
                    // keeps its last value.
                    if (split > 0)
                        texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }

        public string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        public string GetText(string key, params object[] args)
        {
            // A text that contains stray braces makes string.Format throw a FormatException.
            return string.Format(GetText(key), args);
        }
    }
}
