// Stands in for the Android host: starts the app's launcher activity through the stand-ins, prints the shown
// screen after each step and takes the user's typed actions (see the README for the list).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Galnolio.MvvmCross.Core;
using Galnolio.MvvmCross.Core.Droid;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Location.Droid;
using MvvmCross.Plugins.PictureChooser.Droid;

namespace DravaLio.AndroidHost
{
    public class Host
    {
        /// <summary>The app's web requests under way, counted through the activities the HTTP client starts and stops.</summary>
        static int requests;

        static Host() => System.Diagnostics.ActivitySource.AddActivityListener(new System.Diagnostics.ActivityListener { ShouldListenTo = s => s.Name == "System.Net.Http",
            Sample = (ref System.Diagnostics.ActivityCreationOptions<System.Diagnostics.ActivityContext> o) => System.Diagnostics.ActivitySamplingResult.AllData,
            ActivityStarted = a => Interlocked.Increment(ref requests), ActivityStopped = a => Interlocked.Decrement(ref requests) });

        public static void Main(string[] args)
        {
            var host = new Host();
            Console.WriteLine(host.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine(host.Do(line));
            }
        }

        /// <summary>Starts the launcher activity, as the device does when the app's icon is tapped.</summary>
        public string Start()
        {
            // A phone starts background work at once; the pool's default of one thread a core lets it wait behind blocked ones.
            ThreadPool.SetMinThreads(64, 64);
            // The app is started from the first type in its assembly whose Activity attribute sets
            // MainLauncher, unlike a device, which picks the activity from the manifest's MAIN and
            // LAUNCHER intent filter.
            var launcher = typeof(DravaLio.Droid.Setup).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher));
            return Screen();
        }

        /// <summary>Runs one typed action, waits until the app is idle and gives the shown screen.</summary>
        public string Do(string line)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var arg = words.Length > 1 ? words[1].Trim() : null;
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "run":
                        var name = arg.Split(' ', 2)[0];
                        var command = (ICommand)Find(name).GetValue(Owner(name));
                        command.Execute(Argument(arg.Length > name.Length ? arg.Substring(name.Length + 1) : null));
                        break;
                    case "set":
                        var parts = arg.Split(' ', 2);
                        var property = Find(parts[0]);
                        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        property.SetValue(Owner(parts[0]), parts.Length < 2 ? null : parts[1].Contains('#') && type != typeof(string) ? Argument(parts[1]) : Convert.ChangeType(parts[1], type, CultureInfo.InvariantCulture));
                        break;
                    case "press":
                        var alert = Dialog.Shown.OfType<AlertDialog>().Last();
                        new[] { -1, -2, -3 }.Select(alert.GetButton).First(b => b?.Text == arg).PerformClick();
                        break;
                    case "link":
                        Views(Activity.Top.Window.DecorView).OfType<WebView>().First().LoadUrl(arg);
                        break;
                    case "start":
                        return Start();
                    case "back":
                        // An open dialog is closed by calling Cancel on it directly, unlike
                        // Android, where the back key reaches a dialog's own back handling first.
                        if (Dialog.Shown.LastOrDefault() is Dialog open)
                            open.Cancel();
                        else
                            Activity.Top.OnBackPressed();
                        break;
                    case "push":
                        var intent = new Intent();
                        intent.PutExtra("url", arg);
                        Gcm.Client.GcmClient.Deliver(Application.Context, intent);
                        break;
                    case "move":
                        var position = arg.Split(' ').Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                        MvxAndroidLocationWatcher.SetPosition(position[0], position[1]);
                        break;
                    case "picture":
                        MvxPictureChooserTask.PickedFile = arg;
                        break;
                    default:
                        return "actions: run Command [text | List#index], set Property [value | List#index], press Button, link url, back, start, push url, move lat lon, picture file, quit";
                }
            }
            catch (Exception exception)
            {
                return "! " + (exception.InnerException ?? exception).Message + Environment.NewLine + Screen();
            }

            return Screen();
        }

        /// <summary>The shown view models, front first: an open dialog's, the fragments', the activity's; read once the
        /// app is idle: its main thread's queue is quiet and stays empty, no shown view model shows its progress and no web request is under way.</summary>
        public List<object> Shown()
        {
            var deadline = DateTime.Now.AddSeconds(15);
            do
            {
                MvxAndroidMainThreadDispatcher.WaitIdle();
            }
            while ((Current().OfType<BaseViewModel>().Any(v => v.ProgressView.IsShown) || requests > 0 || MvxAndroidMainThreadDispatcher.RunPending() > 0) && DateTime.Now < deadline);
            return Current();
        }

        static List<object> Current()
        {
            var shown = new List<object>();
            if (Activity.Top is MvxCachingFragmentCompatActivity activity)
            {
                shown.AddRange(activity.SupportFragmentManager.Fragments.OfType<IMvxFragmentView>().Reverse().Select(f => (object)f.ViewModel));
                shown.Add(activity.ViewModel);
            }

            return shown.Where(v => v != null).ToList();
        }

        public string Screen()
        {
            var text = new StringBuilder();
            foreach (var viewModel in Shown())
            {
                text.AppendLine("== " + viewModel.GetType().Name);
                foreach (var property in Properties(viewModel).Where(p => !typeof(ICommand).IsAssignableFrom(p.PropertyType)))
                {
                    object value;
                    try
                    {
                        value = property.GetValue(viewModel);
                    }
                    catch (Exception exception)
                    {
                        value = "! " + (exception.InnerException ?? exception).Message;
                    }

                    if (value is IEnumerable list && !(value is string))
                    {
                        text.AppendLine("  " + property.Name + ":");
                        var index = 0;
                        foreach (var item in list)
                            text.AppendLine("    [" + index++ + "] " + Describe(item));
                    }
                    else
                    {
                        text.AppendLine("  " + property.Name + ": " + Describe(value));
                    }
                }

                text.AppendLine("  commands: " + string.Join(", ", Properties(viewModel).Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType)).Select(p => p.Name)));
            }

            foreach (var alert in Dialog.Shown.OfType<AlertDialog>())
            {
                var buttons = new[] { -1, -2, -3 }.Select(alert.GetButton).Where(b => b != null).Select(b => "[" + b.Text + "]");
                // A dialog screen's own window (the booking dialog) has only its view: its view model is printed above.
                if (string.IsNullOrEmpty(alert.Title) && string.IsNullOrEmpty(alert.Message) && !buttons.Any())
                    continue;
                text.AppendLine("!! " + alert.Title + ": " + alert.Message + " " + string.Join(" ", buttons));
            }

            if (Dialog.Shown.OfType<ProgressIndicator>().Any(p => p.IsVisible))
                text.AppendLine("(busy)");
            foreach (var intent in Context.StartedIntents.Where(i => i.ComponentType == null))
                text.AppendLine(">> " + intent.Action + " " + intent.Data);
            Context.StartedIntents.Clear();
            return text.ToString();
        }

        static IEnumerable<PropertyInfo> Properties(object viewModel) =>
            viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && !p.DeclaringType.Assembly.GetName().Name.StartsWith("Galnolio") && p.DeclaringType.Assembly.GetName().Name != "MvvmCross"
                            && p.DeclaringType.Name != "DravaLioBaseViewModel");

        static string Describe(object value)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value is DateTime || value is Enum || value is decimal)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is System.IO.Stream stream)
                return stream.Length + " bytes";
            var simple = value.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && (p.PropertyType == typeof(string) || p.PropertyType.IsPrimitive || p.PropertyType.IsEnum
                                                                    || (Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType) == typeof(DateTime)));
            return string.Join(", ", simple.Select(p => p.Name + "=" + Convert.ToString(p.GetValue(value), CultureInfo.InvariantCulture)));
        }

        static IEnumerable<View> Views(View view) =>
            new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Views(group.GetChildAt(i))) : Enumerable.Empty<View>());

        object Owner(string property) => Shown().First(v => v.GetType().GetProperty(property) != null);

        PropertyInfo Find(string property) => Owner(property).GetType().GetProperty(property);

        /// <summary>"List#2" is the third item of the shown list property List, as a tap on that row; any other text is passed as it is.</summary>
        object Argument(string arg)
        {
            if (arg == null || !arg.Contains('#'))
                return arg;
            var parts = arg.Split('#');
            return ((IEnumerable)Find(parts[0]).GetValue(Owner(parts[0]))).Cast<object>().ElementAt(int.Parse(parts[1]));
        }
    }
}
