using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DravaLio.Core;
using DravaLio.Core.Services;
using DravaLio.Tests.DataAccess;
using Galnolio.DataAccess;
using Galnolio.DataAccess.Droid;
using Galnolio.MvvmCross.Core;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace DravaLio.Tests.Core
{
    /// <summary>
    /// The app under test, a class fixture for [Collection("Mvx")] classes: the backend stand-in in-process.
    /// Start gives a fresh personal folder and Device, registers what the platform registers, runs App.Initialize.
    /// </summary>
    public sealed class AppUnderTest : IDisposable
    {
        /// <summary>
        /// Captured at construction, before any Prepare changes them. Dispose writes these values
        /// back, and a value that was null removes the variable again.
        /// </summary>
        private readonly Dictionary<string, string> saved = new[] { "HOME", "XDG_CONFIG_HOME", "DRAVALIO_API_URL", "DRAVALIO_LOG_URL", "DRAVALIO_GATEWAY_URL" }
            .ToDictionary(name => name, Environment.GetEnvironmentVariable);
        /// <summary>
        /// Start may run once per test, so every home it creates is kept here and deleted at
        /// Dispose.
        /// </summary>
        private readonly List<string> homes = new List<string>();

        public ServerFixture Server { get; } = new ServerFixture();

        public Device Device { get; private set; }

        /// <summary>A fresh personal folder and the settings pointing at the backend stand-in.</summary>
        public void Prepare()
        {
            // A GUID keeps each start's folder distinct, so files from one test never reach the
            // next.
            var home = Path.Combine(Path.GetTempPath(), "dravalio-app-" + Guid.NewGuid().ToString("N"));
            homes.Add(home);
            // On Unix hosts .NET resolves the Personal folder from HOME, and XDG_CONFIG_HOME keeps
            // the config folders inside the same home.
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
            // DoNotVerify returns the path even though it does not exist yet, so the folder can be
            // created here before the app uses it.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            Environment.SetEnvironmentVariable("DRAVALIO_API_URL", Server.Url);
            Environment.SetEnvironmentVariable("DRAVALIO_LOG_URL", Server.Url + "/logs");
            Environment.SetEnvironmentVariable("DRAVALIO_GATEWAY_URL", Server.Url + "/gateway");
        }

        public void Start()
        {
            Prepare();
            // A new Device for each start means alerts and presentations from earlier tests are
            // not seen.
            Device = new Device();
            Mvx.RegisterSingleton<IDatabase>(new DroidDatabase());
            Mvx.RegisterSingleton<IPathHelper>(new DroidPathHelper());
            // The same Device instance is registered under five interfaces, so everything the app
            // shows, dispatches, presents or registers for push ends up in its lists.
            Mvx.RegisterSingleton<IDeviceInformation>(Device);
            Mvx.RegisterSingleton<INotificator>(Device);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(Device);
            Mvx.RegisterSingleton<IMvxViewPresenter>(Device);
            Mvx.RegisterSingleton<INotificationHub>(Device);
            // Lazily constructed, so each is built on first resolve from whatever is registered by
            // then.
            Mvx.LazyConstructAndRegisterSingleton<IMvxViewModelLoader, MvxViewModelLoader>();
            Mvx.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            // Runs last, after every platform service it might resolve has been registered.
            new App().Initialize();
        }

        public void Dispose()
        {
            // Stops the server first, then restores the environment. Directory.Delete with
            // recursive true removes each home along with its contents.
            Server.Dispose();
            foreach (var variable in saved)
                Environment.SetEnvironmentVariable(variable.Key, variable.Value);
            foreach (var home in homes)
                Directory.Delete(home, true);
        }
    }

    /// <summary>One alert as shown; Buttons maps each label to its action (which may be null).</summary>
    public record Alert(string Title, string Message, Dictionary<string, Action> Buttons)
    {
        /// <summary>
        /// Pressing a label that is not on the alert throws KeyNotFoundException; pressing a label
        /// whose action is null does nothing.
        /// </summary>
        public void Press(string button) => Buttons[button]?.Invoke();
    }

    /// <summary>
    /// Recording doubles of what only the device gives: its information, alerts (text alerts too), the main thread
    /// (runs at once), the view presenter (Presented: each Show request, hint and closed view model), the push hub.
    /// </summary>
    public class Device : IDeviceInformation, INotificator, IMvxMainThreadDispatcher, IMvxViewPresenter, INotificationHub
    {
        /// <summary>
        /// Alerts, Presented and Hub are only appended to under a lock on the list itself, so
        /// readers can take the same lock.
        /// </summary>
        public readonly List<Alert> Alerts = new List<Alert>();
        public readonly List<object> Presented = new List<object>();
        public readonly List<string> Hub = new List<string>();

        public string ID => "device-1";
        public string Name => "Test phone";
        public string System => "Android";
        public string SystemVersion => "14";
        public PlatformType Platform => PlatformType.Droid;
        public IdiomType Idiom => IdiomType.Phone;
        public string Model => "Phone";
        public string CurrentLanguage => "en";
        public string ReleaseVersion => "1.0";
        public string BuildVersion => "1";

        /// <summary>
        /// Runs the action at once on the caller's thread, so work posted to the main thread
        /// finishes before the call returns.
        /// </summary>
        public void RequestMainThreadAction(Action action) => action();
        public void Show(MvxViewModelRequest request) => Add(Presented, request);
        public void ChangePresentation(MvxPresentationHint hint) => Add(Presented, hint);
        public void Close(IMvxViewModel viewModel) => Add(Presented, viewModel);
        public void Register() => Add(Hub, "Register");
        public void Unregister() => Add(Hub, "Unregister");

        public void ShowAlert(string m) => Show(null, m);
        public void ShowAlert(string t, string m) => Show(t, m);
        public void ShowAlert(string t, string m, string c, Action ca) => Show(t, m, (c, ca));
        public void ShowAlert(string t, string m, string c, string a, Action ca, Action aa) => Show(t, m, (c, ca), (a, aa));
        /// <summary>
        /// Named buttons come first, then the positive and negative buttons that are not null, all
        /// reduced to label and action pairs.
        /// </summary>
        public void ShowAlert(string t, string m, Dictionary<string, Action> buttons, Tuple<string, Action> positive = null, Tuple<string, Action> negative = null) =>
            Show(t, m, buttons.Select(b => (b.Key, b.Value)).Concat(new[] { positive, negative }.Where(b => b != null).Select(b => (b.Item1, b.Item2))).ToArray());
        public void ShowAlert(string m, string c, Action ca) => Show(null, m, (c, ca));
        public void ShowAlert(string m, string c, string a, Action ca, Action aa) => Show(null, m, (c, ca), (a, aa));
        /// <summary>
        /// The text callback is dropped; only the title, message and buttons are recorded.
        /// </summary>
        public void ShowTextAlert(string m, Action<string> text) => Show(null, m);
        public void ShowTextAlert(string t, string m, Action<string> text) => Show(t, m);
        public void ShowTextAlert(string t, string m, string c, Action ca, Action<string> text) => Show(t, m, (c, ca));
        public void ShowTextAlert(string t, string m, string c, string a, Action ca, Action aa, Action<string> text) => Show(t, m, (c, ca), (a, aa));
        public void ShowTextAlert(string m, string c, Action ca, Action<string> text) => Show(null, m, (c, ca));
        public void ShowTextAlert(string m, string c, string a, Action ca, Action aa, Action<string> text) => Show(null, m, (c, ca), (a, aa));

        /// <summary>
        /// GroupBy on the label keeps one entry per label, holding the last action given, so a
        /// repeated label does not make ToDictionary throw. For example, ShowAlert("t", "m", "OK",
        /// "OK", a, b) records the single button OK with action b. With no buttons the dictionary
        /// is empty.
        /// </summary>
        private void Show(string title, string message, params (string Label, Action Action)[] buttons) =>
            Add(Alerts, new Alert(title, message, buttons.GroupBy(b => b.Label).ToDictionary(b => b.Key, b => b.Last().Action)));

        private static void Add<T>(List<T> list, T item)
        {
            lock (list) list.Add(item);
        }
    }
}
