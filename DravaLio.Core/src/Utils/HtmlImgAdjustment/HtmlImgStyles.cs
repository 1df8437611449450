/*
 * Holds the style strings the image adjustment code inserts into tags, and the property names it
 * searches for in style text.
 */
namespace DravaLio.Core.Utils.HtmlImgAdjustment
{
    public class HtmlImgStyles
    {

        public static string  HundredPercentWidthStyle = "style =\"width: 100%; height: auto;\" ";

        public static string HundredPercentWidthAndAutoHeight = "width: 100%; height: auto;";

        public HtmlImgStyles()
        {
        }

        public static string Width = "width";
        public static string Height = "height";

    }
}
