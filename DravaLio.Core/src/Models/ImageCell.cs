/*
 * Holds an image resource name, set through the constructor.
 */
namespace DravaLio.Core.Models
{
    public class ImageCell
    {
        public string ImageResourceName { get; set; }

        public ImageCell(string imageResourceName)
        {
            this.ImageResourceName = imageResourceName;
        }
    }
}
