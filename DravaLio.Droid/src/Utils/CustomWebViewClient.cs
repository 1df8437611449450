/*
 * Web view client that loads the page's resources itself and sends link taps out of the WebView.
 * Every resource request except the blank data URL is fetched with HttpWebRequest, and the
 * response stream is handed back to the WebView. In the request-object overload only GET requests
 * are fetched, and requests to the portal host carry Token as the Authorization header. On any
 * fetch error the WebView falls back to its own loading, and every link navigation goes to another
 * activity through a view intent instead of loading in place.
 */
namespace DravaLio.Droid.Utils
{
    using System;
    using System.Net;
    using Android.Content;
    using Android.Webkit;
    using Galnolio.MvvmCross.Logger;

    public class CustomWebViewClient : WebViewClient
    {
        private const string PortalBaseUrl = "https://portal.example/";

        /// <summary>
        /// Set by the owning BindableWebView and read each time a portal request is built, so a new
        /// value applies from the next request on.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Older string overload; it fetches through a plain request with no extra headers, so no
        /// token is added here.
        /// </summary>
        public override WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, string url)
        {
            // The empty base64 HTML data URL is left to the WebView, since there is no network
            // resource to fetch for it.
            if (url.Equals("data:text/html;charset=utf-8;base64,") == false)
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                    var stream = response.GetResponseStream();

                    // Keeps only the media type from the header, e.g. text/html; charset=utf-8
                    // becomes text/html, and passes the charset separately along with the response
                    // stream for the WebView to read.
                    return new WebResourceResponse(response.ContentType.Split(';')[0], response.CharacterSet, stream);
                }
                catch (Exception exception)
                {
                    // After logging, control falls to the base call below, so the WebView loads
                    // the resource itself.
                    Logger.Instance.Error(string.Format("CustomWebViewClient.ShouldInterceptRequest: {0}", exception.ToString()));
                }
            }
            return base.ShouldInterceptRequest(view, url);
        }

        /// <summary>
        /// Newer request overload; builds its GET requests through CreateRequest, so portal
        /// requests carry the token.
        /// </summary>
        public override WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, IWebResourceRequest webResourceRequest)
        {
            // Only a GET is fetched here: another method's body cannot be read from the request,
            // so the WebView sends it itself.
            if (webResourceRequest.Method != "GET")
            {
                return null;
            }

            // The same exclusion of the empty data URL as in the older overload.
            if (webResourceRequest.Url.ToString() != "data:text/html;charset=utf-8;base64,")
            {
                try
                {
                    // Goes through CreateRequest so that the token header is added when the host
                    // is the portal.
                    HttpWebRequest request = CreateRequest(webResourceRequest.Url.ToString());
                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                    var stream = response.GetResponseStream();

                    return new WebResourceResponse(response.ContentType.Split(';')[0], response.CharacterSet, stream);
                }
                catch (Exception exception)
                {
                    Logger.Instance.Error(string.Format("CustomWebViewClient.ShouldInterceptRequest: {0}", exception.ToString()));
                }
            }
            return base.ShouldInterceptRequest(view, webResourceRequest);
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);

            Intent intent = new Intent(Intent.ActionView, uri);
            view.Context.StartActivity(intent);
            // Returning true stops the WebView from navigating, so every link, portal or not,
            // leaves the page and opens in whatever app handles the view intent.
            return true;
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(request.Url.ToString());

            Intent intent = new Intent(Intent.ActionView, uri);
            // The same external routing as the string overload, using the URL taken from the
            // request object.
            view.Context.StartActivity(intent);
            return true;
        }

        private HttpWebRequest CreateRequest(string url)
        {
            var uri = new Uri(url);
            var request = (HttpWebRequest)WebRequest.Create(uri);
            var webHeaderCollection = new WebHeaderCollection();

            // The whole header collection is replaced below, so any header the request needs must
            // be added to this collection.
            webHeaderCollection.Set(HttpRequestHeader.KeepAlive, "true");
            if (IsPortalRequest(uri))
            {
                // Token is sent as the complete header value, with no scheme prefix added here.
                webHeaderCollection.Set(HttpRequestHeader.Authorization, Token);
            }

            request.Headers = webHeaderCollection;
            return request;
        }

        private static bool IsPortalRequest(Uri uri)
        {
            var portal = new Uri(PortalBaseUrl);
            // Compares scheme, host and port case-insensitively and ignores path and query: the
            // portal host in capitals with any path matches, while plain http or another port does
            // not.
            return Uri.Compare(uri, portal, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
