/*
 * Plain pair of an integer id and a display name.
 */
namespace DravaLio.Core.Models
{
    public class StatusCell
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
