/*
 * Meeting room tests: rooms are listed near a moved position, the slider filters them by meeting
 * length, and a booking is made through a dialog and later cancelled. They also cover a resume
 * resetting the slider, a booking cleared from the device, and an access token dropped just before
 * the free-slots call. That last case uses a DispatchProxy registered in Mvx in place of the
 * meeting repository, which forwards every call to the real one.
 */
using System;
using System.Linq;
using System.Reflection;
using DravaLio.DataAccess;
using DravaLio.Core.ViewModels;
using DravaLio.Server;
using DravaLio.Tests.Core;
using MvvmCross.Platform;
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
            // Floors now to the half hour, then adds an hour: at 10:47 UTC this gives 10:30, then
            // 11:30, so the other booking runs from 11:30 to 12:30 on room-b.
            var start = new DateTimeOffset(now.Ticks - now.Ticks % TimeSpan.FromMinutes(30).Ticks, TimeSpan.Zero).AddHours(1);
            var backend = App.Server.Backend;
            lock (backend) backend.Bookings.Add(new Booking("other", "room-b", start, start.AddHours(1), "Other"));

            SignIn();
            Do("run SelectedMenuOptionCommand FlyoutMenu#3");
            // The position is set after the rooms screen opens, and both rooms are listed for it.
            Do("move 55.6765 12.5690");
            var rooms = Shown<MeetingRoomsViewModel>();
            Assert.Equal(new[] { "Harbour", "Garden" }, rooms.MeetingRooms.Select(r => r.Room.Name));

            // The slider asks for 90 minutes: Garden is left out.
            Do("set ProgressSlider 3");
            Assert.Equal("Harbour", Assert.Single(rooms.MeetingRooms).Room.Name);

            Do("run SelectedMeetingRoomCommand MeetingRooms#0");
            var booking = Shown<BookingMeetingRoomViewModel>();
            Assert.Equal("Harbour", booking.Title);
            // The dialog text reuses the list view model's start and end display strings.
            Assert.Equal($"Book this room from {rooms.MeetingStartDateDisplay} to {rooms.MeetingEndDateDisplay}?", booking.Message);

            Do("run AcceptCommand");
            Assert.Null(Shown<BookingMeetingRoomViewModel>());
            // Booking Harbour creates a booking for room-a, lasting the 90 minutes the slider
            // chose.
            var booked = backend.Bookings.Single(b => b.RoomId == "room-a");
            Assert.Equal(TimeSpan.FromMinutes(90), booked.End - booked.Start);
            Assert.True(rooms.IsMeetingRoomBookedViewVisible && !rooms.IsMeetingListVisible);
            Assert.Equal($"You have booked this room until {rooms.MeetingEndDateDisplay}.", rooms.BookedRoomMessage);

            Do("run CancelMeetingCommand");
            // Cancelling removes the booking from the backend and brings the list back, still
            // filtered to 90 minutes.
            Assert.DoesNotContain(backend.Bookings, b => b.RoomId == "room-a");
            Assert.True(rooms.IsMeetingListVisible && !rooms.IsMeetingRoomBookedViewVisible);
            Assert.Equal("Harbour", Assert.Single(rooms.MeetingRooms).Room.Name);
        }

        [Fact]
        public void AResumeStartsAtOneSlotTheSliderWaitsForTheRoomsAndABookingEndedElsewhereBringsBackTheList()
        {
            // This time the position is set before signing in.
            Do("move 55.6765 12.5690");
            SignIn();
            Do("run SelectedMenuOptionCommand FlyoutMenu#3");
            var rooms = Shown<MeetingRoomsViewModel>();
            Do("set ProgressSlider 3");

            // The app goes to the background and comes back.
            Do("start");
            Do("back");
            // After the resume the slider is back at 1, which is a 30-minute meeting, and both
            // rooms are listed again.
            Assert.Equal((1, TimeSpan.FromMinutes(30), 2), (rooms.ProgressSlider, rooms.MeetingEndDate - rooms.MeetingStartDate, rooms.MeetingRooms.Count));

            // Booked, the screen opens on the booking and loads no rooms: the slider moves all the same.
            Do("run SelectedMeetingRoomCommand MeetingRooms#0");
            Do("run AcceptCommand");
            Do("run SelectedMenuOptionCommand FlyoutMenu#0");
            // Leaving and reopening creates a new view model, which opens on the stored booking.
            Do("run SelectedMenuOptionCommand FlyoutMenu#3");
            rooms = Shown<MeetingRoomsViewModel>();
            // With no rooms loaded, the slider can still be set without an error.
            Do("set ProgressSlider 3");
            Assert.StartsWith("==", Screen);
            Assert.True(rooms.IsMeetingRoomBookedViewVisible);

            // The booking ends: the device's copy of it goes.
            Mvx.Resolve<IMeetingRepository>().Clean();
            // The resume after the local booking is cleaned shows the list again.
            Do("start");
            Do("back");
            Assert.True(rooms.IsMeetingListVisible && !rooms.IsMeetingRoomBookedViewVisible);
        }

        /// <summary>The real meeting repository, but the backend forgets the access token just before the first free-slots call.</summary>
        public class TokenExpiresBeforeTheSlots : DispatchProxy
        {
            /// <summary>
            /// The repository every call is forwarded to.
            /// </summary>
            public IMeetingRepository Repository;
            /// <summary>
            /// Set to null after the first GetAvailableRooms call, so the tokens are cleared only
            /// once.
            /// </summary>
            public Backend Backend;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Only the free-slots method is intercepted; every other call passes straight
                // through.
                if (method.Name == nameof(IMeetingRepository.GetAvailableRooms) && Backend != null)
                {
                    lock (Backend) Backend.AccessTokens.Clear();
                    Backend = null;
                }

                // MethodInfo.Invoke wraps anything the repository throws in a
                // TargetInvocationException.
                return method.Invoke(Repository, args);
            }
        }

        [Fact]
        public void AnExpiredTokenOnTheFreeSlotsCallIsRefreshedAndTheSlotsLoaded()
        {
            SignIn();
            // The object Create returns is both the interface and the proxy class, so it is cast
            // through object to set its fields.
            var repository = DispatchProxy.Create<IMeetingRepository, TokenExpiresBeforeTheSlots>();
            ((TokenExpiresBeforeTheSlots)(object)repository).Repository = Mvx.Resolve<IMeetingRepository>();
            ((TokenExpiresBeforeTheSlots)(object)repository).Backend = App.Server.Backend;
            // Registered before the rooms screen opens, so the repository calls made for it go
            // through the proxy.
            Mvx.RegisterSingleton(repository);
            Do("move 55.6765 12.5690");
            Do("run SelectedMenuOptionCommand FlyoutMenu#3");
            // Both rooms load even though the tokens were cleared just before the call.
            Assert.Equal(new[] { "Harbour", "Garden" }, Shown<MeetingRoomsViewModel>().MeetingRooms.Select(r => r.Room.Name));
        }
    }
}
