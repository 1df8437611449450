/*
 * Converts an API news item into list fields: a formatted publish date, the title and the id.
 */
using System.Globalization;
using IO.Swagger.Model;

namespace DravaLio.Core.Models
{
    public class NewsCell
    {
        public string NewsDate { get; set; }

        public string NewsTitle { get; set; }

        public int? NewsId { get; set; }

        public NewsCell(NewsListItemModel newsItem)
        {
            // Published must have a value, since .Value throws when it is null; the invariant
            // culture keeps "/" as the separator on every device locale.
            this.NewsDate = newsItem.Published.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            this.NewsTitle = newsItem.NewsTitle;
            this.NewsId = newsItem.NewsID;
        }
    }
}
