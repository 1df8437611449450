/*
 * Binding converter that inverts a boolean, turning true into false and false into true.
 */
namespace DravaLio.Droid.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Platform.Converters;

    public class BoolToNegativeBoolConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
