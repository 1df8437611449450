/*
 * Mutable record of a disturbance's nullable id, title, description, workaround and status text.
 */
namespace DravaLio.Core.Models
{
    public class DisturbanceDetailsModel
    {
        public int? Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Workaround { get; set; }

        public string Status { get; set; }
    }
}
