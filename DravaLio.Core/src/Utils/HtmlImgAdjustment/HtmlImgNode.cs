/*
 * Reads an image tag's width and height from its style attribute, and rewrites that style to full
 * width and auto height. Both dimensions are parsed once, in the constructor, from the style text
 * the base class extracted. Later rewrites change InnerHtml and style but leave Width and Height
 * as first read.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DravaLio.Core.Utils.HtmlImgAdjustment
{
    public class HtmlImgNode : HtmlNode
    {
        private int? width;
        private int? height;

        public int? Width
        {
            get { return this.width; }
            private set { this.width = value; }
        }

        public int? Height
        {
            get { return this.height; }
            private set { this.height = value; }
        }

        public HtmlImgNode(string innerHtml) : base(innerHtml)
        {
            SetWidth();
            SetHeight();
        }

        private void SetWidth()
        {
            this.Width = GetDimension(HtmlImgStyles.Width);
        }

        private void SetHeight()
        {
            this.Height = GetDimension(HtmlImgStyles.Height);
        }

        private int? GetDimension(string dimensionName)
        {
            if (style != null && style.Contains(dimensionName))
            {
                // For the style 'style="width: 300px; height: 200px;"' and the name width, the
                // match is 'width: 300px;' and its digits give 300; no match, or no digits, gives
                // null.
                var matchDimension = new Regex($@"{dimensionName}:\s([^;]*);").Match(style).ToString();
                var dimension = new Regex("[\\d]+").Match(matchDimension).ToString();
                int result;

                if (int.TryParse(dimension, out result))
                {
                    return result;
                }
            }

            return null;
        }

        public void ReplaceStyle(string newStyle)
        {
            InnerHtml = InnerHtml.Replace("<img ", $"<img {newStyle}");
            style = newStyle;
        }

        public void ReplaceWidthAndHeightInStyle()
        {
            // Needs width then height, each in px, in this exact order and spacing. When found,
            // that run is swapped for the 100% width and auto height text; otherwise a new style
            // attribute is inserted after '<img '.
            var oldStyleInHtml = new Regex(@"width:\s(.*)px; height:\s(.*)px;").Match(InnerHtml).ToString();
            if (!string.IsNullOrEmpty(oldStyleInHtml))
            {
                InnerHtml = InnerHtml.Replace(oldStyleInHtml, HtmlImgStyles.HundredPercentWidthAndAutoHeight);
            }
            else
            {
                ReplaceStyle(HtmlImgStyles.HundredPercentWidthStyle);
            }

            style = GetStyle(InnerHtml);
        }
    }
}
