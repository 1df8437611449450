// Stands in for the support libraries' fragments (Android.Support.V4.App) and AppCompatActivity (Android.Support.V7.App): a fragment manager that runs transactions at once and drives fragment lifecycles with the host activity.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        /// <summary>0 none, 1 created, 2 view created, 3 started, 4 resumed.</summary>
        internal int State;

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public View View { get; internal set; }

        public string Tag { get; internal set; }

        /// <summary>The id of the container it is shown in, 0 for none.</summary>
        public int Id { get; internal set; }

        public FragmentManager FragmentManager { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnActivityCreated(Bundle savedInstanceState) { }

        public virtual void OnStart() { }

        public virtual void OnResume() { }

        public virtual void OnPause() { }

        public virtual void OnStop() { }

        public virtual void OnDestroyView() { }

        public virtual void OnDestroy() { }
    }

    /// <summary>Its dialog is created with the view, shown on start, hidden on stop and dismissed with the view.</summary>
    public class DialogFragment : Fragment
    {
        internal int backStackId = -1;
        internal bool dismissed;

        public Dialog Dialog { get; internal set; }

        public bool Cancelable { get; set; } = true;

        public bool ShowsDialog { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            return backStackId = transaction.Commit();
        }

        /// <summary>Pops the back stack entry that showed it, or removes it.</summary>
        public virtual void Dismiss()
        {
            if (dismissed || FragmentManager == null)
            {
                return;
            }

            dismissed = true;
            if (backStackId >= 0)
            {
                FragmentManager.PopTo(backStackId);
            }
            else
            {
                FragmentManager.BeginTransaction().Remove(this).Commit();
            }
        }

        internal void CreateDialog()
        {
            dismissed = false;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += (s, e) => Dismiss();
        }

        internal void DropDialog()
        {
            dismissed = true;
            Dialog?.Dismiss();
            Dialog = null;
        }
    }

    public class FragmentActivity : Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        internal override void Dispatch(int level) => SupportFragmentManager.Dispatch(level);

        /// <summary>Pops the fragment back stack first; finishes when it is empty.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
            {
                base.OnBackPressed();
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity host;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<(int id, List<(bool add, Fragment fragment)> ops)> backStack = new List<(int, List<(bool, Fragment)>)>();
        int level, lastId;

        internal FragmentManager(FragmentActivity host)
        {
            this.host = host;
        }

        public IList<Fragment> Fragments => added.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        /// <summary>
        /// Searches only the fragments currently added; the library also finds fragments that are
        /// kept active by a back stack entry.
        /// </summary>
        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.Id == id);

        /// <summary>Undoes the last back stack transaction; false when the back stack is empty.</summary>
        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0)
            {
                return false;
            }

            var entry = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            for (var i = entry.ops.Count - 1; i >= 0; i--)
            {
                Apply(!entry.ops[i].add, entry.ops[i].fragment, false);
            }

            return true;
        }

        internal void PopTo(int id)
        {
            while (backStack.Any(e => e.id == id) && PopBackStackImmediate()) { }
        }

        /// <summary>
        /// Runs every operation before returning; the support library's Commit only schedules the
        /// transaction on the main thread, so its effects appear later unless
        /// ExecutePendingTransactions or CommitNow is used.
        /// </summary>
        internal int Run(List<(int op, int container, Fragment fragment, string tag)> ops, bool addToBackStack)
        {
            var done = new List<(bool, Fragment)>();
            foreach (var (op, container, fragment, tag) in ops)
            {
                if (op == 1)
                {
                    foreach (var old in added.Where(f => f.Id == container && f != fragment).ToList())
                    {
                        Apply(false, old, addToBackStack);
                        done.Add((false, old));
                    }
                }

                if (op == 2)
                {
                    Apply(false, fragment, addToBackStack);
                    done.Add((false, fragment));
                    continue;
                }

                fragment.Id = container;
                fragment.Tag = tag ?? fragment.Tag;
                Apply(true, fragment, false);
                done.Add((true, fragment));
            }

            if (!addToBackStack)
            {
                return -1;
            }

            backStack.Add((++lastId, done));
            return lastId;
        }

        /// <summary>Adds (brought to the host's level) or removes a fragment (kept created when a back stack entry may bring it back).</summary>
        void Apply(bool add, Fragment fragment, bool keep)
        {
            if (add)
            {
                if (!added.Contains(fragment))
                {
                    added.Add(fragment);
                }

                fragment.FragmentManager = this;
                Move(fragment, level);
            }
            else
            {
                added.Remove(fragment);
                Move(fragment, keep ? 1 : 0);
            }
        }

        internal void Dispatch(int level)
        {
            this.level = level;
            added.ToList().ForEach(f => Move(f, level));
        }

        void Move(Fragment f, int to)
        {
            var dialog = f as DialogFragment;
            while (f.State < to)
            {
                switch (++f.State)
                {
                    case 1:
                        f.Activity = host;
                        // Always gets a null bundle here, as do OnCreateView and OnActivityCreated
                        // below; the library passes the saved state when the activity is
                        // recreated.
                        f.OnCreate(null);
                        break;
                    case 2:
                        if (dialog?.ShowsDialog == true) dialog.CreateDialog();
                        var container = f.Id != 0 ? host.FindViewById<ViewGroup>(f.Id) : null;
                        f.View = f.OnCreateView(host.LayoutInflater, container, null);
                        if (f.View != null)
                        {
                            container?.AddView(f.View);
                        }

                        f.OnActivityCreated(null);
                        break;
                    case 3:
                        f.OnStart();
                        dialog?.Dialog?.Show();
                        break;
                    default:
                        f.OnResume();
                        break;
                }
            }

            while (f.State > to)
            {
                switch (f.State--)
                {
                    case 4:
                        f.OnPause();
                        break;
                    case 3:
                        dialog?.Dialog?.Hide();
                        f.OnStop();
                        break;
                    case 2:
                        dialog?.DropDialog();
                        f.OnDestroyView();
                        (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
                        f.View = null;
                        break;
                    default:
                        f.OnDestroy();
                        f.Activity = null;
                        break;
                }
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<(int op, int container, Fragment fragment, string tag)> ops = new List<(int, int, Fragment, string)>();
        bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag = null) => Op(0, containerViewId, fragment, tag);

        public FragmentTransaction Add(Fragment fragment, string tag) => Op(0, 0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag = null) => Op(1, containerViewId, fragment, tag);

        public FragmentTransaction Remove(Fragment fragment) => Op(2, 0, fragment, null);

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        /// <summary>Runs the transaction now; returns its back stack id, or -1 when not added to the back stack.</summary>
        public int Commit() => manager.Run(ops, addToBackStack);

        FragmentTransaction Op(int op, int container, Fragment fragment, string tag)
        {
            ops.Add((op, container, fragment, tag));
            return this;
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : V4.App.FragmentActivity { }
}
