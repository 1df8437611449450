using Android.App;
using Android.OS;
using Android.Provider;

namespace Galnolio.MvvmCross.Core.Droid
{
    /// <summary>
    /// The device's build values, secure Android id, language and the installed package's version.
    /// </summary>
    public class DroidDeviceInformation : IDeviceInformation
    {
        public string ID => Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);

        public string Name => Build.Manufacturer + " " + Build.Model;

        public string System => "Android";

        public string SystemVersion => Build.VERSION.Release;

        public PlatformType Platform => PlatformType.Droid;

        /// <summary>A screen at least 600 dp on its short side is a tablet.</summary>
        public IdiomType Idiom
        {
            get
            {
                var metrics = Application.Context.Resources.DisplayMetrics;
                return global::System.Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density >= 600 ? IdiomType.Pad : IdiomType.Phone;
            }
        }

        public string Model => Build.Model;

        public string CurrentLanguage => Java.Util.Locale.Default.Language;

        public string ReleaseVersion => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;

        public string BuildVersion => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionCode.ToString();
    }
}
