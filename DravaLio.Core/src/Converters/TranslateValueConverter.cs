/*
 * Binding converter that returns localized text: the converter parameter is the text key, looked
 * up through the bound TranslatePlugin.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using Galnolio.MvvmCross.TranslatePlugin;

namespace DravaLio.Core.Converters
{
    public class TranslateValueConverter : MvxValueConverter<TranslatePlugin, string>
    {
        protected override string Convert(TranslatePlugin value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both the bound plugin and the parameter must be non-null, or this line throws.
            return value.GetText(parameter.ToString());
        }
    }
}
