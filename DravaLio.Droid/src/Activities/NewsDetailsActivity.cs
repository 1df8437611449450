/*
 * Sets up the news detail screen, locked to portrait, by loading its layout and clearing the
 * backgrounds of the three web views it contains.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using DravaLio.Core.ViewModels;
using Android.Webkit;
using Android.App;
using static Android.Views.ViewGroup;

namespace DravaLio.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NewsDetailsActivity : DravaLioBaseActivity<NewsDetailsViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before the FindViewById calls below, which return null until
            // it is inflated.
            SetContentView(Resource.Layout.activity_news_details);

            // All three web views get a transparent background so the layout behind them shows
            // through instead of the default white.
            var view1 = FindViewById<WebView>(Resource.Id.item1);
            view1.SetBackgroundColor(Color.Transparent);
            var view2 = FindViewById<WebView>(Resource.Id.item2);
            view2.SetBackgroundColor(Color.Transparent);
            var view3 = FindViewById<WebView>(Resource.Id.item3);
            view3.SetBackgroundColor(Color.Transparent);
        }
    }
}
