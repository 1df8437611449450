using System.Collections.Generic;

namespace DravaLio.DataAccess.Models
{
    /// <summary>
    /// The body of a refused call: a message and, for invalid input, the messages per field.
    /// </summary>
    public class ErrorModel
    {
        public string Message { get; set; }
        public Dictionary<string, List<string>> ModelState { get; set; }
    }
}
