/*
 * Messenger message naming the MenuTab to show; the tab is fixed when the message is built.
 */
using MvvmCross.Plugins.Messenger;
using DravaLio.Core.Enumerations;

namespace DravaLio.Core
{
    public class ShowTabMessage : MvxMessage
    {
        public MenuTab TabToShow { get; private set; }

        public ShowTabMessage(object sender, MenuTab tabToShow) : base(sender)
        {
            TabToShow = tabToShow;
        }
    }
}
