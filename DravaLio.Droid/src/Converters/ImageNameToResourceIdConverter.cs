namespace DravaLio.Droid.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Platform.Converters;

    public class ImageNameToResourceIdConverter : MvxValueConverter<string, int>
    {
        /// <summary>
        /// Looks up the drawable field with this exact name; an unknown or null name makes the
        /// reflection call throw.
        /// </summary>
        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageName = value;
            return (int)typeof(Resource.Drawable).GetField(imageName).GetValue(null);
        }
    }
}
