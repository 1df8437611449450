// Stands in for MvvmCross 5: value converters used by bindings.
using System;
using System.Globalization;

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        /// <summary>A value that is not a TFrom (such as null) is passed on as default(TFrom).</summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            this.Convert(value is TFrom from ? from : default(TFrom), targetType, parameter, culture);

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);
    }
}
