/*
 * Tests TranslatePlugin over the text resources embedded in this test assembly, with en as the
 * default language. Create sets CurrentUICulture only while the plugin is built and restores it
 * afterwards. The language is therefore chosen when the plugin is constructed.
 */
using System.Globalization;
using System.Reflection;
using Galnolio.MvvmCross.TranslatePlugin;
using Xunit;

namespace DravaLio.Tests
{
    /// <summary>
    /// The translator as App.InitializeTranslator builds it, over the tiny texts this test assembly
    /// embeds (TranslatePlugin/Texts: "en" and "da").
    /// </summary>
    public class TranslatePluginTests
    {
        private static ITranslatePlugin Create(string uiCulture)
        {
            var previous = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(uiCulture);
            try
            {
                // The plugin reads its texts from the named assembly, falling back to en.
                return new TranslatePlugin(new AssemblyName("DravaLio.Tests"), "en");
            }
            finally
            {
                CultureInfo.CurrentUICulture = previous;
            }
        }

        [Fact]
        public void TextIsFoundAndFormattedInTheDefaultLanguage()
        {
            var translator = Create("en-GB");

            Assert.Equal("OK", translator.GetText("OK"));
            // The arguments fill the text's placeholders in order.
            Assert.Equal("Book this room from 09:30 to 10:00?", translator.GetText("MeetingRoomBookingDialogMessage", "09:30", "10:00"));
        }

        [Fact]
        public void UiCultureLanguageIsUsedWhenTheAssemblyHasIt_ElseTheDefault()
        {
            Assert.Equal("Fejl", Create("da-DK").GetText("Error"));
            // There are no fr texts, so the default en text is used.
            Assert.Equal("Error", Create("fr-FR").GetText("Error"));
        }

        [Fact]
        public void MissingKeyGivesTheKey()
        {
            var translator = Create("en");

            Assert.Equal("NoSuchKey", translator.GetText("NoSuchKey"));
            // With a missing key, any arguments are ignored and the key itself comes back.
            Assert.Equal("NoSuchKey", translator.GetText("NoSuchKey", 3));
        }
    }
}
