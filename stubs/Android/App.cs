// Stands in for the device SDK's Android.App: activities on one activity stack driven through their lifecycle, the application context, services, dialogs (shown ones recorded) and manifest attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        /// <summary>The device's activity stack, bottom first; finishing ones stay until destroyed.</summary>
        public static readonly List<Activity> Stack = new List<Activity>();

        static bool settling, again;

        /// <summary>0 not created, 1 created, 2 started, 3 resumed.</summary>
        internal int Level;

        public Activity()
        {
            Window = new Window(this);
        }

        /// <summary>The foreground activity: the top one not finishing.</summary>
        public static Activity Top => Stack.LastOrDefault(a => !a.IsFinishing);

        public Intent Intent { get; set; }

        public Window Window { get; }

        /// <summary>
        /// This property has no setter and no initializer, so it is always null in this stub,
        /// unlike Android, which returns the window's focused view; HideKeyboard therefore always
        /// falls back to ParentLayout here.
        /// </summary>
        public View CurrentFocus { get; }

        public bool IsFinishing { get; private set; }

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// The body is empty here, and Settle always passes null. Android passes the saved Bundle
        /// when an activity is recreated, and it throws SuperNotCalledException if an override
        /// skips the base call.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnStop() { }

        protected virtual void OnDestroy() { }

        public virtual void OnBackPressed() => Finish();

        /// <summary>The activity is paused, stopped and destroyed, and the one below comes back.</summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            Settle();
        }

        /// <summary>Moves attached fragments to the level: 0 gone, 2 view created, 3 started, 4 resumed.</summary>
        internal virtual void Dispatch(int level) { }

        internal static void Launch(Intent intent)
        {
            if (intent.ComponentType == null || !typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                return;
            }

            var top = Top;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                Stack.ForEach(a => a.IsFinishing = true);
            }
            else if (top != null && (top.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true || top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true))
            {
                top.IsFinishing = true;
            }

            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            Stack.Add(activity);
            Settle();
        }

        /// <summary>Brings every activity to its level: others pause, the top resumes, others stop, finishing ones are destroyed.
        /// Calls made from inside a lifecycle method are taken up once that method returns.</summary>
        internal static void Settle()
        {
            if (settling)
            {
                again = true;
                return;
            }

            settling = true;
            try
            {
                do
                {
                    again = false;
                    var top = Top;
                    foreach (var a in Stack.Where(a => a != top && a.Level > 2).ToList())
                    {
                        a.MoveTo(2);
                    }

                    top?.MoveTo(3);
                    foreach (var a in Stack.Where(a => a != top).ToList())
                    {
                        a.MoveTo(a.IsFinishing ? 0 : Math.Min(a.Level, 1));
                        if (a.IsFinishing)
                        {
                            Stack.Remove(a);
                        }
                    }
                }
                while (again);
            }
            finally
            {
                settling = false;
            }
        }

        void MoveTo(int level)
        {
            while (Level < level && Top == this)
            {
                Level++;
                if (Level == 1) OnCreate(null);
                else if (Level == 2) OnStart();
                else OnResume();
                Dispatch(Level + 1);
            }

            while (Level > level)
            {
                Dispatch(Level == 1 ? 0 : Level);
                if (Level == 3) OnPause();
                else if (Level == 2) OnStop();
                else OnDestroy();
                Level--;
            }
        }
    }

    public abstract class Service : Context { }

    public abstract class IntentService : Service
    {
        /// <summary>
        /// The name is ignored here. Android uses it to name the worker thread and calls
        /// OnHandleIntent on that thread, whereas Handle here runs it on the caller's thread.
        /// </summary>
        protected IntentService(string name = null) { }

        protected abstract void OnHandleIntent(Intent intent);

        internal void Handle(Intent intent) => OnHandleIntent(intent);
    }

    public class Dialog : Java.Lang.Object
    {
        /// <summary>The dialogs on screen, oldest first, for the host to read.</summary>
        public static readonly List<Dialog> Shown = new List<Dialog>();

        bool open;

        /// <summary>
        /// The theme id is ignored in this stub, unlike Android, which applies that theme to the
        /// dialog.
        /// </summary>
        public Dialog(Context context, int themeResId = 0)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool Cancelable { get; private set; } = true;

        public bool IsShowing => Shown.Contains(this);

        public event EventHandler DismissEvent;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            open = true;
            if (!IsShowing)
            {
                Shown.Add(this);
            }
        }

        public void Hide() => Shown.Remove(this);

        public virtual void Dismiss()
        {
            Shown.Remove(this);
            if (open)
            {
                open = false;
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>What back or a touch outside does: only a cancelable dialog goes.</summary>
        public void Cancel()
        {
            if (Cancelable)
            {
                Dismiss();
            }
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        EventHandler<DialogClickEventArgs> itemHandler;

        protected AlertDialog(Context context, int themeResId = 0) : base(context, themeResId) { }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public View View { get; private set; }

        public string[] Items { get; private set; }

        /// <summary>The button for a DialogButtonType value, or null; PerformClick on it runs its handler and dismisses.</summary>
        public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var button) ? button : null;

        public void SetMessage(string message) => Message = message;

        /// <summary>Picks a list item, as a tap on it does.</summary>
        public void ClickItem(int which)
        {
            itemHandler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context, int themeResId = 0)
            {
                dialog = new AlertDialog(context, themeResId);
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.View = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Items = items;
                dialog.itemHandler = handler;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);

            Builder SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                var button = new Button(dialog.Context) { Text = text };
                button.Click += (s, e) =>
                {
                    handler?.Invoke(dialog, new DialogClickEventArgs((int)which));
                    dialog.Dismiss();
                };
                dialog.buttons[(int)which] = button;
                return this;
            }

            /// <summary>
            /// This returns the one dialog the builder has been filling, so every Create and Show
            /// call gives the same object. Android's Create builds a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        /// <summary>Honoured: the activity finishes once another is launched over it.</summary>
        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PermissionAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class UsesPermissionAttribute : Attribute
    {
        public UsesPermissionAttribute(string name = null)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
