/*
 * Sends HTTP requests to addresses built by joining a base Url and an action with a slash, and
 * returns the raw response for callers to inspect. Each request creates a new HttpClient. Each
 * await uses ConfigureAwait(false), so the code after it does not resume on the caller's context.
 * ContentType supplies media type strings for Post and Put bodies. FormUrlEncoder builds form
 * bodies from key-value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;

namespace Galnolio.DataAccess
{
    public class BaseWebRepository
    {
        public BaseWebRepository(string url) {
            Url = url;
        }

        protected string Url { get; set; }

        protected async Task<HttpResponseMessage> Get(string action) {
            var httpClient = new HttpClient();
            // No slash is trimmed. A Url of "base" with action "items" gives "base/items", and a
            // Url that already ends in a slash gives a double slash.
            return await httpClient.GetAsync(string.Format("{0}/{1}", Url, action)).ConfigureAwait(false);
        }

        protected async Task<HttpResponseMessage> Post(string action, string content, string contentType) {
            // The string body is encoded as UTF-8 and sent with the caller's content type.
            var httpContent = new StringContent(content, Encoding.UTF8, contentType);
            var httpClient = new HttpClient();
            return await httpClient.PostAsync(string.Format("{0}/{1}", Url, action), httpContent).ConfigureAwait(false);
        }

        protected async Task<HttpResponseMessage> Put(string action, string content, string contentType) {
            var httpContent = new StringContent(content, Encoding.UTF8, contentType);
            var httpClient = new HttpClient();
            return await httpClient.PutAsync(string.Format("{0}/{1}", Url, action), httpContent).ConfigureAwait(false);
        }

        protected async Task<HttpResponseMessage> Delete(string action, string id) {            
            var httpClient = new HttpClient();
            // The id becomes a third path segment, so action "orders" with id "7" gives
            // "base/orders/7".
            return await httpClient.DeleteAsync(string.Format("{0}/{1}/{2}", Url, action, id)).ConfigureAwait(false);
        }
    }

    public class ContentType
    {
        public const string Form = "application/x-www-form-urlencoded";
        public const string Xml = "application/xml";
        public const string Json = "application/json";
    }

    public class FormUrlEncoder
    {
        /// <summary>
        /// Keys and values are form escaped, so "a b" becomes "a+b" and "x&amp;y" becomes
        /// "x%26y". Null or empty input gives an empty string.
        /// </summary>
        public static string Encode(Dictionary<string, string> parameters) {
            if (parameters != null && parameters.Count > 0) {
                // The array has one slot per pair and is filled in the dictionary's enumeration
                // order.
                var formParameters = new string[parameters.Count];
                int index = 0;
                foreach (var parameter in parameters) {
                    formParameters[index] = string.Format("{0}={1}", WebUtility.UrlEncode(parameter.Key), WebUtility.UrlEncode(parameter.Value));
                    index++;
                }
                // Pairs a=1 and b=2 are joined as "a=1&b=2".
                return string.Join("&", formParameters);
            }
            return string.Empty;
        }
    }
}
