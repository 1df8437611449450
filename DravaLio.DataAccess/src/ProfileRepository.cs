/*
 * Fetches the user's profile and access flags from the backend on every call, using the stored
 * account's token. Nothing is cached.
 */
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Model;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IProfileRepository
    {
        Task<ProfileModel> GetProfile();
        Task<ProfileAccessModel> GetProfileAccess();
    }

    public class ProfileRepository : IProfileRepository
    {
        private readonly SQLiteConnection connection;

        public ProfileRepository(SQLiteConnection connection) {
            this.connection = connection;
        }

        public Task<ProfileModel> GetProfile() {
            return new ProfileApi(AccountRepository.SignedIn(connection).AccessToken).ProfileGetAsync();
        }

        public Task<ProfileAccessModel> GetProfileAccess() {
            // AccessToOfflineOD comes from this separate call, not from the profile fields.
            return new ProfileApi(AccountRepository.SignedIn(connection).AccessToken).ProfileGetAccessAsync();
        }
    }
}
