/*
 * WebView whose bound Token and Text decide what it shows: Text is loaded as HTML and Token is
 * handed to the custom client that fetches the page's resources.
 */
namespace DravaLio.Droid.Controls
{
    using Android.Content;
    using Android.Util;
    using Android.Webkit;
    using DravaLio.Droid.Utils;
    using Galnolio.MvvmCross.Logger;
    using MvvmCross.Platform.Droid.Platform;
    using MvvmCross.Platform.Platform;

    public class BindableWebView : WebView
    {
        private CustomWebViewClient client;

        private string token;
        public string Token
        {
            get
            {
                return this.token;
            }
            set
            {
                this.token = value;
                // Forwarded on every set because the client, not this view, attaches the token to
                // portal requests.
                this.client.Token = this.token;
            }
        }

        private string text;
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                // Uses the portal address as base, so relative links and resources in the HTML
                // resolve against it and count as portal requests.
                this.LoadDataWithBaseURL("https://portal.example/", this.text, "text/html", "UTF-8", null);
            }
        }

        public BindableWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.client = new CustomWebViewClient();
            this.SetWebViewClient(this.client);
        }
    }
}
