/*
 * Messenger message that carries only its sender; receivers tell it apart by its type alone.
 */
using MvvmCross.Plugins.Messenger;

namespace DravaLio.Core.Messages
{
    public class RefreshDisturbanceListMessage : MvxMessage
    {
        public RefreshDisturbanceListMessage(object sender)
            : base(sender)
        {
        }
    }
}
