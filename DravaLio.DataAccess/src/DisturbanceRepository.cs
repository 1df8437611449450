/*
 * Passes disturbance reads, creation, updates and push requests straight to the backend's contact
 * endpoints, wrapping inputs in ContactInputModel or PushNotificationInputModel. No result is
 * stored locally, and each call looks up the signed-in account's token afresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Model;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IDisturbanceRepository
    {
        Task<List<ContactItemModel>> GetDisturbances();
        Task<ContactDetailsModel> GetDisturbanceDetails(int id, int listItemId);
        Task<ContactItemModel> AddDisturbance(string title, string description, string workaround, ContactInputModel.StatusEnum status);
        Task UpdateDisturbance(int id, string title, string description, string workaround, ContactInputModel.StatusEnum status);
        Task SendPushNotification(int id, int listItemId, string title);
    }

    /// <summary>
    /// Operational disturbances; a listItemId of -1 marks one entered in the app (offline).
    /// </summary>
    public class DisturbanceRepository : IDisturbanceRepository
    {
        private readonly SQLiteConnection connection;

        public DisturbanceRepository(SQLiteConnection connection) {
            this.connection = connection;
        }

        /// <summary>
        /// Each use builds a new client, so a token stored by a refresh is picked up on the next
        /// call. A missing account throws AuthorizationException at that point.
        /// </summary>
        private ContactApi Api => new ContactApi(AccountRepository.SignedIn(connection).AccessToken);

        public Task<List<ContactItemModel>> GetDisturbances() {
            return Api.ContactGetAllAsync();
        }

        public Task<ContactDetailsModel> GetDisturbanceDetails(int id, int listItemId) {
            // id goes into the path and listItemId into the query string.
            return Api.ContactGetAsync(id, listItemId);
        }

        public Task<ContactItemModel> AddDisturbance(string title, string description, string workaround, ContactInputModel.StatusEnum status) {
            return Api.ContactPostAsync(new ContactInputModel { Title = title, Description = description, Workaround = workaround, Status = status });
        }

        public Task UpdateDisturbance(int id, string title, string description, string workaround, ContactInputModel.StatusEnum status) {
            // The whole input model is serialized, so fields passed as null are sent as JSON nulls
            // rather than left out.
            return Api.ContactPutAsync(id, new ContactInputModel { Title = title, Description = description, Workaround = workaround, Status = status });
        }

        public Task SendPushNotification(int id, int listItemId, string title) {
            // id selects the disturbance in the path, while listItemId and title travel in the
            // body.
            return Api.ContactPushAsync(id, new PushNotificationInputModel { ListItemId = listItemId, Title = title });
        }
    }
}
