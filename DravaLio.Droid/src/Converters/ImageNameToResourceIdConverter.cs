/*
 * Turns a drawable name from the view model into its Android resource id by reading the static
 * field of that name on the generated drawable class.
 */
namespace DravaLio.Droid.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Platform.Converters;

    public class ImageNameToResourceIdConverter : MvxValueConverter<string, int>
    {
        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // The name must match a field exactly, case included and without any file extension.
            return (int)typeof(Resource.Drawable).GetField(value).GetValue(null);
        }
    }
}
