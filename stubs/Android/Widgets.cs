// Stands in for the device SDK's widgets: Android.Widget, Android.Webkit, the support Toolbar and design TabLayout, and the seek arc control.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }

        /// <summary>Setting it (the host typing, or code) raises TextChanged.</summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text));
            }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(View view, int position)
            {
                View = view;
                Position = position;
            }

            public View View { get; }

            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }

    public class GridView : AdapterView
    {
        public GridView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest : Runtime.IJavaObject
    {
        Net.Uri Url { get; }

        string Method { get; }
    }

    class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public Net.Uri Url { get; set; }

        public string Method => "GET";
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }

        public string Encoding { get; }

        public Stream Data { get; }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());

        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, string url) => null;

        /// <summary>
        /// The request overload always gives null in this stub without consulting the URL overload,
        /// unlike Android, whose default passes the request's URL to ShouldInterceptRequest(view,
        /// url), so only a client overriding this overload intercepts here.
        /// </summary>
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }
    }

    /// <summary>Fetches nothing: it keeps what it was given to show and asks its client as a navigation would.</summary>
    public class WebView : View
    {
        WebViewClient client;

        public WebView(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The page loaded last (the base URL for loaded data).</summary>
        public string Url { get; private set; }

        public string Data { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        /// <summary>Navigates to the URL (also how the host follows a link or redirect): the client may take it over; else
        /// it becomes the page, with OnPageStarted and OnPageFinished.</summary>
        public void LoadUrl(string url)
        {
            // The client is asked on every call in this stub, unlike Android, where a LoadUrl made
            // by the app's own code does not go through ShouldOverrideUrlLoading.
            if (client?.ShouldOverrideUrlLoading(this, new WebResourceRequest { Url = Net.Uri.Parse(url) }) == true)
            {
                return;
            }

            Url = url;
            Data = null;
            // Both callbacks run at once on the calling thread and nothing is fetched, unlike
            // Android, which loads the page in between and reports the finish later.
            client?.OnPageStarted(this, url, null);
            client?.OnPageFinished(this, url);
        }

        /// <summary>
        /// The mime type, encoding and history URL are ignored and the client gets no callback in
        /// this stub, unlike Android's WebView, which renders the data and reports the page load to
        /// its client.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Url = baseUrl;
            Data = data;
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }
    }
}

namespace Android.Support.Design.Widget
{
    public class TabLayout : ViewGroup
    {
        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;

        public TabLayout(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }

        public int TabCount => tabs.Count;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        /// <summary>The first tab added is selected.</summary>
        public void AddTab(Tab tab)
        {
            tabs.Add(tab);
            if (selected == null)
            {
                tab.Select();
            }
        }

        /// <summary>Removing the selected tab selects the one before it (or the new first one).</summary>
        public void RemoveTab(Tab tab)
        {
            var index = tabs.IndexOf(tab);
            if (index < 0)
            {
                return;
            }

            tabs.RemoveAt(index);
            if (tab == selected)
            {
                selected = null;
                GetTabAt(Math.Max(0, index - 1))?.Select();
            }
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;

            internal Tab(TabLayout parent)
            {
                this.parent = parent;
            }

            public int Position => parent.tabs.IndexOf(this);

            public string Text { get; private set; }

            public bool IsSelected => parent.selected == this;

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            /// <summary>A tap on the tab: selecting another tab raises TabSelected.</summary>
            public void Select()
            {
                if (!IsSelected && Position >= 0)
                {
                    parent.selected = this;
                    parent.TabSelected?.Invoke(parent, new TabSelectedEventArgs(this));
                }
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}

namespace SeekArc.Droid
{
    public class SeekArcProgressChangedEventArgs : EventArgs
    {
        public SeekArcProgressChangedEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; }
    }

    public class CircularSeekBar : View
    {
        int progress;

        public CircularSeekBar(Context context, IAttributeSet attrs = null, int defStyleAttr = 0) : base(context, attrs, defStyleAttr) { }

        public int Max { get; set; } = 100;

        /// <summary>Setting it (the host dragging the arc) raises ProgressChanged.</summary>
        public int Progress
        {
            get => progress;
            set
            {
                progress = value;
                ProgressChanged?.Invoke(this, new SeekArcProgressChangedEventArgs(value));
            }
        }

        public event EventHandler<SeekArcProgressChangedEventArgs> ProgressChanged;
    }
}
