/*
 * Messenger message that carries only its sender and no other data.
 */
using MvvmCross.Plugins.Messenger;

namespace DravaLio.Core
{
    public class CloseMessage : MvxMessage
    {
        public CloseMessage(object sender) : base (sender)
        {
        }
    }
}
