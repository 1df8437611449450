// Stands in for the device SDK's plain value types and device facts: Android.OS, .Provider, .Net, .Util, .Graphics, .Locations, .Text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal void Put(string key, object value) => values[key] = value;

        public object Get(string key) => values.TryGetValue(key, out var value) ? value : null;

        public bool ContainsKey(string key) => values.ContainsKey(key);

        public string GetString(string key) => Get(key) as string;
    }

    public interface IBinder : Runtime.IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder { }

    /// <summary>The build values of the one stand-in device.</summary>
    public static class Build
    {
        public static string Manufacturer => "StandIn";

        public static string Model => "StandIn Phone";

        public static class VERSION
        {
            public static string Release => "8.0.0";
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// This stub gives one fixed id for AndroidId and null for any other name, whatever the
            /// resolver. The platform reads the device's secure settings.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5a4d2c9e1f3b7a60" : null;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>The first value of the query parameter, decoded; null when absent.</summary>
        public string GetQueryParameter(string key)
        {
            var query = text.Split('#')[0];
            query = query.Contains('?') ? query.Substring(query.IndexOf('?') + 1) : "";
            return query.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => System.Uri.UnescapeDataString(p[0]) == key)
                .Select(p => p.Length > 1 ? System.Uri.UnescapeDataString(p[1]) : "").FirstOrDefault();
        }

        public override string ToString() => text;
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }

        public float Density { get; set; }

        /// <summary>The stand-in device's screen: 1080 x 1920 px at density 3.</summary>
        internal static DisplayMetrics Device() => new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f };
    }

    public interface IAttributeSet : Runtime.IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceUri, string name);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            Argb = argb;
        }

        public int Argb { get; }

        public static Color Transparent => new Color(0);
    }

    public class Bitmap : Java.Lang.Object { }
}

namespace Android.Locations
{
    public class Address : Java.Lang.Object
    {
        public string CountryName { get; set; }
    }

    /// <summary>The stand-in device has no geocoder and no address data.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context, Java.Util.Locale locale) { }

        public static bool IsPresent => false;

        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) => Task.FromResult<IList<Address>>(new List<Address>());
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text)
        {
            Text = text;
        }

        public IEnumerable<char> Text { get; }
    }
}
