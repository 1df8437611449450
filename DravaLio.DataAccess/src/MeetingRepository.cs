/*
 * Wraps the meeting endpoints and mirrors the user's own bookings in the Meeting table. A booking
 * is posted first and handed to Persist only once the backend returns an appointment id. A
 * deletion goes to the backend first, and the local row is removed afterwards. Room lookups and
 * availability are not cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaLio.DataAccess.Entities;
using Galnolio.DataAccess;
using IO.Swagger.Api;
using IO.Swagger.Model;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IMeetingRepository
    {
        Task<Meeting> GetMeeting();
        Task<List<MeetingOfficeRoomModel>> GetMeetingRooms(float latitude, float longitude);
        Task<List<GetMeetingAvailableRoomsOutputModel>> GetAvailableRooms(List<string> roomIds);
        Task<string> AddMeeting(string roomId, DateTime startDate, DateTime endDate, string roomName);
        Task DeleteMeeting(string appointmentId);
        void Clean();
    }

    /// <summary>
    /// Meeting rooms near the device, their free 30-minute slots, and the user's booking, which is
    /// also kept on the device.
    /// </summary>
    public class MeetingRepository : BaseDbRepository<Meeting>, IMeetingRepository
    {
        public MeetingRepository(SQLiteConnection connection) : base(connection) { }

        /// <summary>
        /// Builds a new client with the current token on each use. AuthorizationException comes
        /// from here when no account is stored.
        /// </summary>
        private MeetingApi Api => new MeetingApi(AccountRepository.SignedIn(Connection).AccessToken);

        /// <summary>
        /// The stored booking that has not ended yet, or null.
        /// </summary>
        public Task<Meeting> GetMeeting() {
            lock (DatabaseLock) {
                // The table is loaded into a list before filtering, so the end-time test runs in
                // memory against the local clock. A booking whose EndDate equals the current time
                // counts as ended.
                return Task.FromResult(Connection.Table<Meeting>().ToList().FirstOrDefault(m => m.EndDate > DateTime.Now));
            }
        }

        public Task<List<MeetingOfficeRoomModel>> GetMeetingRooms(float latitude, float longitude) {
            return Api.MeetingGetRoomsAsync(latitude, longitude);
        }

        public Task<List<GetMeetingAvailableRoomsOutputModel>> GetAvailableRooms(List<string> roomIds) {
            return Api.MeetingGetAvailableRoomsAsync(roomIds);
        }

        public async Task<string> AddMeeting(string roomId, DateTime startDate, DateTime endDate, string roomName) {
            // roomName doubles as the meeting subject sent to the backend.
            var id = await Api.MeetingPostAsync(new MeetingInputModel { RoomId = roomId, Start = startDate, End = endDate, Subject = roomName }).ConfigureAwait(false);
            // If the post throws, the exception propagates and nothing is stored.
            Persist(new Meeting { AppointmentId = id, RoomId = roomId, RoomName = roomName, StartDate = startDate, EndDate = endDate });
            return id;
        }

        public async Task DeleteMeeting(string appointmentId) {
            await Api.MeetingDeleteAsync(appointmentId).ConfigureAwait(false);
            // Delete needs only the key, so a row with just AppointmentId set is built. This runs
            // only after the backend call has succeeded.
            Delete(new Meeting { AppointmentId = appointmentId });
        }

        public void Clean() {
            Cleanup();
        }
    }
}
