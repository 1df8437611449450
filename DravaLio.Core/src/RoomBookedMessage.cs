/*
 * Published by the booking view model after a meeting is saved.
 */
using MvvmCross.Plugins.Messenger;

namespace DravaLio.Core
{
    public class RoomBookedMessage : MvxMessage
    {
        public RoomBookedMessage(object sender) : base (sender)
        {
        }
    }
}
