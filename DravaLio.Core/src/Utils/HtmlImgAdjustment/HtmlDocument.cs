/*
 * Finds every <img ...> tag in an HTML string and widens to 100% each one that has no width or is
 * wider than the screen. Load must run first: it stores the text and builds one HtmlImgNode per
 * tag. HtmlWithAdjustedImg then edits each node and swaps the node's old tag text for its new text
 * in the stored html.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DravaLio.Core.Utils.HtmlImgAdjustment
{
    public class HtmlDocument
    {
        private string html;

        public string Html
        {
            get
            {
                return this.html;
            }
        }

        public List<HtmlImgNode> ImgNodes { get; set; }
        public string[] splitArray;

        public HtmlDocument()
        {
            ImgNodes = new List<HtmlImgNode>();
        }

        private List<HtmlImgNode> GetImgNodes(string html)
        {
            // Tags with '<' or '>' inside are not matched, and the lowercase pattern skips '<IMG'.
            return new Regex("<img([^<>]*)>")
                .Matches(html)
                .Cast<Match>().Select(m => m.Value)
                .ToList()
                .Select(x => new HtmlImgNode(x))
                .ToList();
        }

        public void Load(string html)
        {   if (html == null)
                throw new ArgumentNullException("html");
            this.html = html;

            ImgNodes = GetImgNodes(html);
        }

        /// <summary>
        /// Before any Load, ImgNodes is empty and html is null, so this returns null.
        /// </summary>
        public string HtmlWithAdjustedImg(int screenWidth)
        {
            foreach (var imgNode in ImgNodes)
            {
                var widthOfNode = imgNode.Width;

                // With screenWidth 360, a tag of width 500, or one with no width, is changed; a
                // tag of width 300 is left alone.
                if (widthOfNode == null || widthOfNode > screenWidth)
                {
                    var innerHtml = imgNode.InnerHtml;

                    if (imgNode.HasStyle)
                    {
                        imgNode.ReplaceWidthAndHeightInStyle();
                    }
                    else
                    {
                        imgNode.ReplaceStyle(HtmlImgStyles.HundredPercentWidthStyle);
                        html = html.Replace(innerHtml, imgNode.InnerHtml);
                    }
                    html = html.Replace(innerHtml, imgNode.InnerHtml);
                }
            }

            return html;
        }
    }
}
