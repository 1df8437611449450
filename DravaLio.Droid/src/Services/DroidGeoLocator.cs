/*
 * Android implementations of the core platform services. They turn a location into a country name,
 * open an app's store page, open the dialer, report screen size in density-independent units,
 * start and identify a TestFairy session and register for push messages. The geocoder, store,
 * dialer and session-start code reach the device through the activity currently on top, resolved
 * from the MvvmCross container at call time, so they need an activity on screen. Those same paths
 * catch any exception and log it instead of passing it on.
 */
namespace DravaLio.Droid.Services
{
    using System;
    using System.Threading.Tasks;
    using Android.Locations;
    using Android.Runtime;
    using DravaLio.Core;
    using DravaLio.Core.Services;
    using Java.Util;
    using Galnolio.MvvmCross.Logger;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Droid.Platform;

    public class DroidGeoLocator : IGeoLocatorService
    {
        /// <summary>
        /// Returns an empty string when the device has no geocoder, when no address comes back or
        /// when the lookup throws; otherwise it returns the country name of the first address.
        /// </summary>
        public async Task<string> GetCountryFromCurrentLocation(double latitude, double longitude)
        {
            var countryName = string.Empty;

            try
            {
                if (Geocoder.IsPresent)
                {
                    var curActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                    Geocoder geocoder = new Geocoder(curActivity, Locale.Default);
                    // Asks for at most one address, since only the first is read.
                    var addressList = await geocoder.GetFromLocationAsync(latitude, longitude, 1);
                    if (addressList.Count > 0)
                    {
                        countryName = addressList[0].CountryName;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Instance.Error(string.Format("DroidGeoLocator: {0}", exception.ToString()));
            }
            return countryName;
        }
    }

    public class DroidGooglePlayService : IStoreService
    {
        public string StoreType => "Play";

        /// <summary>
        /// Maps the known apps to their store package names; any other value leaves the name empty,
        /// and the string overload then does nothing.
        /// </summary>
        public void OpenApplication(ExternalAppName appName)
        {
            string packageName = string.Empty;

            switch (appName)
            {
                case ExternalAppName.OfficeLens:
                    packageName = "com.microsoft.office.officelens";
                    break;
                case ExternalAppName.CamScanner:
                    packageName = "com.intsig.camscanner";
                    break;
            }

            this.OpenApplication(packageName);
        }

        public void OpenApplication(string packageName)
        {
            try
            {
                if (string.IsNullOrEmpty(packageName) == false)
                {
                    var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                    // A market URI with details?id= followed by the package name opens that
                    // package's page in the store app installed on the device.
                    var uri = Android.Net.Uri.Parse($"market://details?id={ packageName }");
                    intent.SetData(uri);

                    var curActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                    curActivity.StartActivity(intent);
                }
            }
            catch (Exception exception)
            {
                Logger.Instance.Error(string.Format("DroidGooglePlayService.OpenApplication exeption: {0}", exception));
            }
        }
    }

    public class DroidCallServiceDesk : ICallServiceDesk
    {
        public void CallServiceDesk(string phoneNumber, Galnolio.MvvmCross.TranslatePlugin.ITranslatePlugin translator)
        {
            try
            {
                // The dial action only opens the dialer with the number filled in; the user still
                // places the call.
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionDial);
                var uri = Android.Net.Uri.Parse($"tel: { phoneNumber }");
                intent.SetData(uri);

                var curActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                curActivity.StartActivity(intent);
            }
            catch (Exception exception)
            {
                Logger.Instance.Error(string.Format("DroidCallServiceDesk.CallServiceDesk exeption: {0}", exception));
            }
        }
    }

    public class DroidScreenInformation : IScreenInformation
    {
        /// <summary>
        /// Filled on the first read of either property and reused for the life of this instance.
        /// </summary>
        Android.Util.DisplayMetrics displayMetrics = null;

        public int ScreenWidth
        {
            get
            {
                if (this.displayMetrics == null)
                {
                    var displayMetrics = new Android.Util.DisplayMetrics();
                    var windowManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.WindowService).JavaCast<Android.Views.IWindowManager>();
                    // Real metrics cover the whole display, system bars included, not just the app
                    // window.
                    windowManager.DefaultDisplay.GetRealMetrics(displayMetrics);
                    this.displayMetrics = displayMetrics;
                }

                // Pixels divided by density give density-independent units, e.g. 1080 px at
                // density 3.0 yields 360; the cast drops any fraction.
                return (int)(this.displayMetrics.WidthPixels / this.displayMetrics.Density);
            }
        }

        public int ScreenHeight
        {
            get
            {
                if (this.displayMetrics == null)
                {
                    var displayMetrics = new Android.Util.DisplayMetrics();
                    var windowManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.WindowService).JavaCast<Android.Views.IWindowManager>();
                    windowManager.DefaultDisplay.GetRealMetrics(displayMetrics);
                    this.displayMetrics = displayMetrics;
                }

                return (int)(this.displayMetrics.HeightPixels / this.displayMetrics.Density);
            }
        }
    }

    public class DroidTestFairy : ITestFairy
    {
        public async Task Start()
        {
            try
            {
                var context = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                // The session token is fetched asynchronously for this app's package name before
                // the session begins; if that fails, no session starts and only a log entry
                // remains.
                var token = await Core.Utils.ProxyFairy.GetToken(context.PackageName, Core.Utils.ProxyFairy.PlatformEnum.Droid);
                Com.Testfairy.TestFairy.Begin(context, token);
            }
            catch (Exception exception)
            {
                Logger.Instance.Error(exception.ToString());
            }
        }

        public void Identify(string userId, string email)
        {
            var data = new System.Collections.Generic.Dictionary<String, String>();
            data.Add("email", email);
            // The email is sent under the key email as an extra attribute alongside the user id.
            Com.Testfairy.TestFairy.Identify(userId, data);
        }
    }

    public class DroidNotificationHub : INotificationHub
    {
        Android.Content.Context context;

        /// <summary>
        /// The context given here is used by every registration and unregistration call.
        /// </summary>
        public DroidNotificationHub(Android.Content.Context context)
        {
            this.context = context;
        }

        public void Register()
        {
            // make sure device supports push notifications
            Gcm.Client.GcmClient.CheckDevice(this.context);
            // check if required permissions are declared in manifest
            Gcm.Client.GcmClient.CheckManifest(this.context);
            // register device
            Gcm.Client.GcmClient.Register(this.context, new string[] { "YOUR_GCM_SENDER_ID" });
        }

        public void Unregister()
        {
            // make sure device supports push notifications
            Gcm.Client.GcmClient.CheckDevice(this.context);
            // check if required permissions are declared in manifest
            Gcm.Client.GcmClient.CheckManifest(this.context);
            // unregister device
            Gcm.Client.GcmClient.UnRegister(this.context);
        }
    }
}
