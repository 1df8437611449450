/*
 * Wraps one tag's text and pulls out its style attribute so that subclasses can read and rewrite
 * it.
 */
using System;
using System.Text.RegularExpressions;

namespace DravaLio.Core.Utils.HtmlImgAdjustment
{
    public class HtmlNode
    {
        protected string style;

        public string InnerHtml { get; set; }

        public string InnerText { get; set; }

        public string Style
        {
            get
            {
                return this.style;
            }
        }

        public bool HasStyle
        {
            get
            {
                return !String.IsNullOrEmpty(this.style);
            }
        }

        public HtmlNode(string innerHtml)
        {
            InnerHtml = innerHtml;

            style = GetStyle(InnerHtml);
        }

        /// <summary>
        /// Returns the whole match, attribute name and quotes included, for example 'style="width:
        /// 300px;"'. A tag with no such attribute gives an empty string, which makes HasStyle
        /// false.
        /// </summary>
        protected string GetStyle(string html)
        {
            var pattern = "style=\"([^\"]*)\"";

            return new Regex(pattern).Match(html).ToString();
        }

        public string HtmlWithoutStyle()
        {
            if (string.IsNullOrEmpty(style))
            {
                return InnerHtml;
            }

            // Every occurrence of the style text is removed.
            return InnerHtml.Replace(style, string.Empty);
        }

    }
}
