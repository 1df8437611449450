/*
 * Keeps an Android tab strip in step with a bindable list of titles and reports tab changes back
 * through a command. Assigning Tabs relabels the tabs that already exist, appends any extra ones
 * and trims the surplus. Every constructor hooks the selection handler that forwards the chosen
 * position. The first selection event after construction is swallowed, so only later selections
 * reach the command.
 */
namespace DravaLio.Droid.Controls
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using Android.Content;
    using Android.Support.Design.Widget;
    using Android.Util;
    using MvvmCross.Platform.Core;

    public class BindableTabLayout : Android.Support.Design.Widget.TabLayout
    {
        private Context context;

        private List<string> tabs;

        private ICommand tabChangeCommand;

        public List<string> Tabs
        {
            get
            {
                return this.tabs;
            }
            set
            {
                this.tabs = value;
                this.SetTabs();
            }
        }

        public ICommand TabChangeCommand
        {
            get
            {
                return this.tabChangeCommand;
            }
            // A null assignment is ignored, so once a command is set, binding null keeps the
            // earlier command.
            set
            {
                if (value != null)
                {
                    this.tabChangeCommand = value;
                }
            }
        }

        /// <summary>
        /// Cleared by the first TabSelected event, which is then not forwarded; nothing sets it
        /// back to true.
        /// </summary>
        bool firstSelection = true;

        public BindableTabLayout(Context context) : base(context)
        {
            this.context = context;
            this.Initialize();
        }

        public BindableTabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.context = context;
            this.Initialize();
        }

        public BindableTabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            this.context = context;
            this.Initialize();
        }

        private void OnTabSelected(object sender, TabLayout.TabSelectedEventArgs args)
        {
            if (this.firstSelection)
            {
                this.firstSelection = false;
                return;
            }

            // Passes the zero-based tab position as the command parameter, e.g. 2 for the third
            // tab; nothing runs while no command is set.
            this.TabChangeCommand?.Execute(args.Tab.Position);
        }

        private void Initialize()
        {
            this.TabSelected += this.OnTabSelected;
        }

        /// <summary>
        /// Reuses tabs by index instead of rebuilding them: with 5 existing tabs and 3 titles, tabs
        /// 0 to 2 are relabelled and tabs 4 then 3 are removed; with 2 tabs and 4 titles, two are
        /// relabelled and two are appended.
        /// </summary>
        private void SetTabs()
        {
            if (this.tabs != null)
            {
                if (this.tabs.Count > 0)
                {
                    for (int i = 0; i < this.tabs.Count; i++)
                    {
                        if (i < this.TabCount)
                        {
                            var tab = this.GetTabAt(i);
                            tab.SetText(this.tabs[i]);
                        }
                        else
                        {
                            var tab = this.NewTab();
                            tab.SetText(this.tabs[i]);
                            this.AddTab(tab);
                        }
                    }
                }
            }

            // A null or empty list counts as 0, so every tab is removed.
            int count = this.tabs == null ? 0 : this.tabs.Count;
            if (count < this.TabCount)
            {
                // Walks down from the last index so each removal leaves the positions still to be
                // visited unchanged.
                for (int i = this.TabCount - 1; i >= count; i--)
                {
                    var tab = this.GetTabAt(i);
                    this.RemoveTab(tab);
                }
            }
        }
    }
}
