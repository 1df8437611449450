using System;
using System.Linq;
using DravaLio.Core.ViewModels;
using DravaLio.Server;
using DravaLio.Tests.Core;
using Xunit;

namespace DravaLio.Tests.EndToEnd
{
    [Collection("Mvx")]
    public class MeetingRoomsTests : EndToEnd
    {
        public MeetingRoomsTests(AppUnderTest app) : base(app) { }

        [Fact]
        public void RoomsNearThePositionFilteredByLengthAreBookedThroughTheDialogAndCancelled()
        {
            // Someone else has Garden from an hour after the current half hour: two free slots, whatever the time of day.
            var now = DateTimeOffset.UtcNow;
            var start = new DateTimeOffset(now.Ticks - now.Ticks % TimeSpan.FromMinutes(30).Ticks, TimeSpan.Zero).AddHours(1);
            var backend = App.Server.Backend;
            lock (backend) backend.Bookings.Add(new Booking("other", "room-b", start, start.AddHours(1), "Other"));

            SignIn();
            Do("run SelectedMenuOptionCommand FlyoutMenu#3");
            Do("move 55.6765 12.5690");
            var rooms = Shown<MeetingRoomsViewModel>();
            Assert.Equal(new[] { "Harbour", "Garden" }, rooms.MeetingRooms.Select(r => r.Room.Name));

            // The slider asks for 90 minutes: Garden is left out.
            Do("set ProgressSlider 3");
            Assert.Equal("Harbour", Assert.Single(rooms.MeetingRooms).Room.Name);

            Do("run SelectedMeetingRoomCommand MeetingRooms#0");
            var booking = Shown<BookingMeetingRoomViewModel>();
            Assert.Equal("Harbour", booking.Title);
            Assert.Equal($"Book this room from {rooms.MeetingStartDateDisplay} to {rooms.MeetingEndDateDisplay}?", booking.Message);

            Do("run AcceptCommand");
            Assert.Null(Shown<BookingMeetingRoomViewModel>());
            var booked = backend.Bookings.Single(b => b.RoomId == "room-a");
            Assert.Equal(TimeSpan.FromMinutes(90), booked.End - booked.Start);
            Assert.True(rooms.IsMeetingRoomBookedViewVisible && !rooms.IsMeetingListVisible);
            Assert.Equal($"You have booked this room until {rooms.MeetingEndDateDisplay}.", rooms.BookedRoomMessage);

            Do("run CancelMeetingCommand");
            Assert.DoesNotContain(backend.Bookings, b => b.RoomId == "room-a");
            Assert.True(rooms.IsMeetingListVisible && !rooms.IsMeetingRoomBookedViewVisible);
            Assert.Equal("Harbour", Assert.Single(rooms.MeetingRooms).Room.Name);
        }
    }
}
