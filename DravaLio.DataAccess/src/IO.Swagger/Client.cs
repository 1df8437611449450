using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace IO.Swagger.Client
{
    public static class Configuration
    {
        /// <summary>
        /// Base address of the backend: the environment variable DRAVALIO_API_URL when set.
        /// </summary>
        public static string BasePath => Environment.GetEnvironmentVariable("DRAVALIO_API_URL") ?? "http://127.0.0.1:5080";
    }

    public class ApiException : Exception
    {
        public ApiException(int errorCode, string message, dynamic errorContent = null) : base(message) {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        /// <summary>
        /// The HTTP status code, or 0 when no answer came.
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// The raw body of the answer as a string.
        /// </summary>
        public dynamic ErrorContent { get; private set; }
    }

    /// <summary>
    /// Sends one call to the backend with the bearer token and turns every failed answer into an
    /// ApiException carrying its status code.
    /// </summary>
    public class ApiClient
    {
        private static readonly HttpClient httpClient = new HttpClient();

        public ApiClient(string accessToken) {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }

        protected async Task<HttpResponseMessage> SendAsync(HttpMethod method, string path, object body = null) {
            var request = new HttpRequestMessage(method, Configuration.BasePath.TrimEnd('/') + "/" + path);
            if (AccessToken != null) {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
            }
            if (body != null) {
                request.Content = body as HttpContent ?? new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            HttpResponseMessage response;
            try {
                response = await httpClient.SendAsync(request).ConfigureAwait(false);
            }
            catch (HttpRequestException ex) {
                throw new ApiException(0, string.Format("Error calling {0}: {1}", path, ex.Message));
            }
            catch (TaskCanceledException ex) {
                throw new ApiException(408, string.Format("Error calling {0}: {1}", path, ex.Message));
            }
            if (!response.IsSuccessStatusCode) {
                var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                throw new ApiException((int)response.StatusCode, string.Format("Error calling {0}: {1} {2}", path, (int)response.StatusCode, content), content);
            }
            return response;
        }

        protected async Task<T> CallAsync<T>(HttpMethod method, string path, object body = null) {
            var response = await SendAsync(method, path, body).ConfigureAwait(false);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }
    }
}
