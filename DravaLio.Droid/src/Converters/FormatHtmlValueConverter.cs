/*
 * Wraps bound text in an HTML template chosen by the converter parameter, for display as HTML.
 */
namespace DravaLio.Droid.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Platform.Converters;

    public class FormatHtmlValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Three known keys map to fixed templates; any other parameter string is used as the
            // format pattern itself, with {0} standing for the value.
            string formatStyle = parameter as string;

            if (formatStyle.Equals("AppCatalogDescription"))
            {
                formatStyle = "<body style=\"margin: 0; padding: 0; font-size: 14; color: #95989A; word-break:break-all;\">{0}</body>";
            }
            else if (formatStyle.Equals("OperationalDisturbanceDescription"))
            {
                formatStyle = "<body style=\"margin: 0; padding: 0; color: #424242; word-break:break-all;\">{0}</body>";
            }
            else if (formatStyle.Equals("NewsDetailsSummaryFormat"))
            {
                formatStyle = "<span><b>{0}</b></span>";
            }

            // Null, empty or whitespace-only text gives an empty string rather than an empty
            // template, e.g. the summary key with Hi yields <span><b>Hi</b></span>, but with a
            // single space it yields an empty string.
            if (string.IsNullOrWhiteSpace(value) == false)
            {
                return string.Format(formatStyle, value);
            }

            return string.Empty;
        }
    }
}
