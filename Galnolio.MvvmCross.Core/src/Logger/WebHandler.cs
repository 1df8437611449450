using System;
using System.Net.Http;
using System.Text;

namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// Posts an entry to the address and tells whether it was taken; waits a few seconds at most.
    /// </summary>
    public class WebHandler
    {
        private readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly Uri uri;
        private readonly string contentType;

        public WebHandler(Uri uri, string contentType)
        {
            this.uri = uri;
            this.contentType = contentType;
        }

        /// <summary>
        /// True when the address answered with a success status; false on any failure.
        /// </summary>
        public bool Send(string entry)
        {
            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Post, uri) { Content = new StringContent(entry, Encoding.UTF8, contentType) })
                using (var response = client.Send(request))
                    return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
