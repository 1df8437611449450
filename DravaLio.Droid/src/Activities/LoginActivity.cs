using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using DravaLio.Core.ViewModels;

namespace DravaLio.Droid.Activities
{
    /// <summary>
    /// Sign-in page in a web view; the redirect to the redirect_uri of the view model's Url hands its code to LogInCommand.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LoginActivity : DravaLioBaseActivity<LoginViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_login);

            var webView = FindViewById<WebView>(Resource.Id.webView);
            webView.Settings.JavaScriptEnabled = true;
            webView.SetWebViewClient(new LoginWebViewClient(CurrentViewModel));
            webView.LoadUrl(CurrentViewModel.Url);
        }

        private class LoginWebViewClient : WebViewClient
        {
            private readonly LoginViewModel viewModel;
            private readonly Uri redirectUri;

            public LoginWebViewClient(LoginViewModel viewModel)
            {
                this.viewModel = viewModel;
                redirectUri = new Uri(Android.Net.Uri.Parse(viewModel.Url).GetQueryParameter("redirect_uri"));
            }

            /// <summary>
            /// Only the redirect is taken over; every other page loads in the web view.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                if (Uri.Compare(new Uri(url), redirectUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return false;
                }

                viewModel.LogInCommand.Execute(Android.Net.Uri.Parse(url).GetQueryParameter("code"));
                return true;
            }
        }
    }
}
