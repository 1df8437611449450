// Stands in for MvvmCross 5's Android platform: the setup the app's Setup derives from, the current top activity and the main thread dispatcher.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.App;
using Android.Content;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Location.Droid;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.PictureChooser;
using MvvmCross.Plugins.PictureChooser.Droid;

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; }

        protected abstract MvxApplication CreateApp();

        /// <summary>Runs after the platform services are registered and before the app is created: the app's own registrations go here.</summary>
        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        protected virtual MvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();

        /// <summary>
        /// Registers the main thread dispatcher (this thread is the UI thread), the current top activity, the view model
        /// loader, the navigation service, the messenger, the location watcher, the picture chooser and the presenter;
        /// then InitializeFirstChance, CreateApp and the app's Initialize, then InitializeLastChance.
        /// </summary>
        public virtual void Initialize()
        {
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Mvx.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.RegisterSingleton<IMvxLocationWatcher>(new MvxAndroidLocationWatcher());
            Mvx.RegisterSingleton<IMvxPictureChooserTask>(new MvxPictureChooserTask());
            Mvx.RegisterSingleton<IMvxViewPresenter>(CreateViewPresenter());
            InitializeFirstChance();
            CreateApp().Initialize();
            InitializeLastChance();
        }
    }
}

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    /// <summary>The device's foreground activity.</summary>
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => Activity.Top;
    }
}

namespace MvvmCross.Platform.Platform
{
    /// <summary>
    /// The UI thread is the thread that built the dispatcher or last ran the queue: an action requested there runs at
    /// once, one requested on another thread waits in a queue that the host (or a test) runs on the UI thread.
    /// </summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static readonly AutoResetEvent queued = new AutoResetEvent(false);
        static Thread uiThread;

        public MvxAndroidMainThreadDispatcher()
        {
            uiThread = Thread.CurrentThread;
        }

        public void RequestMainThreadAction(Action action)
        {
            if (Thread.CurrentThread == uiThread)
            {
                action();
                return;
            }

            queue.Enqueue(action);
            queued.Set();
        }

        /// <summary>Runs the queued actions on this thread, which becomes the UI thread; returns how many ran.</summary>
        public static int RunPending()
        {
            uiThread = Thread.CurrentThread;
            var count = 0;
            while (queue.TryDequeue(out var action))
            {
                action();
                count++;
            }

            return count;
        }

        /// <summary>Runs queued actions until none has been requested for quietMilliseconds; false when timeoutMilliseconds pass first.</summary>
        public static bool WaitIdle(int quietMilliseconds = 200, int timeoutMilliseconds = 10000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            do
            {
                RunPending();
                if (!queued.WaitOne(quietMilliseconds) && queue.IsEmpty)
                {
                    return true;
                }
            }
            while (watch.ElapsedMilliseconds < timeoutMilliseconds);

            return false;
        }
    }
}
