/*
 * Binding converter that maps a string to a bool: true when it has at least one character, false
 * for null or empty.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace DravaLio.Core.Converters
{
    public class DataSetToVisibleConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Whitespace-only strings count as set, so " " converts to true.
            if (!String.IsNullOrEmpty(value))
            {
                return true;
            }
            return false;
        }
    }
}
