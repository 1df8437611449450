// Stands in for the device SDK's Android.Content, .Content.Res and .Content.PM: contexts, intents (started ones recorded), resources, package facts.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string WindowService = "window";
        public const string InputMethodService = "input_method";

        /// <summary>Every intent passed to StartActivity, in order, for the host to read.</summary>
        public static readonly List<Intent> StartedIntents = new List<Intent>();

        public virtual string PackageName => "dravalio.droid";

        public Context ApplicationContext => App.Application.Context;

        public Resources Resources { get; } = new Resources();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public PackageManager PackageManager { get; } = new PackageManager();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case WindowService: return new Views.WindowManager();
                case InputMethodService: return new Views.InputMethods.InputMethodManager();
                default: return null;
            }
        }

        /// <summary>Records the intent; one naming an activity class launches it on the device's activity stack.</summary>
        public virtual void StartActivity(Intent intent)
        {
            StartedIntents.Add(intent);
            App.Activity.Launch(intent);
        }
    }

    public class ContentResolver : Java.Lang.Object { }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent() { }

        public Intent(string action, Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// This stub ignores the context argument and keeps only the type. The platform class
        /// builds a component name from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        public Type ComponentType { get; set; }

        public ActivityFlags Flags { get; set; }

        public Bundle Extras { get; } = new Bundle();

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        Intent Put(string name, object value)
        {
            Extras.Put(name, value);
            return this;
        }

        public bool HasExtra(string name) => Extras.ContainsKey(name);

        public string GetStringExtra(string name) => Extras.GetString(name);

        public override string ToString() => $"Intent {Action} {Data} {ComponentType?.Name}".TrimEnd();
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Util.DisplayMetrics DisplayMetrics { get; } = Util.DisplayMetrics.Device();
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    /// <summary>The app is installed as version 1.0 (code 1).</summary>
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// This stub returns version 1.0, code 1 for any package name and ignores the flags. The
        /// platform throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName, VersionName = "1.0", VersionCode = 1 };
    }
}
