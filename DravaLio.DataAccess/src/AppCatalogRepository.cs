/*
 * Fetches the app catalog for one store type from the backend with the signed-in account's token.
 * Nothing is cached on the device.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Model;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IAppCatalogRepository
    {
        Task<List<AppCatalogGetAllItemModel>> GetAppCatalog(string storeType);
    }

    public class AppCatalogRepository : IAppCatalogRepository
    {
        private readonly SQLiteConnection connection;

        public AppCatalogRepository(SQLiteConnection connection) {
            this.connection = connection;
        }

        /// <summary>
        /// The company's apps offered in the given store, for example "Play".
        /// </summary>
        public Task<List<AppCatalogGetAllItemModel>> GetAppCatalog(string storeType) {
            // SignedIn throws before the request is built when no account is stored. storeType is
            // escaped into the query string.
            return new AppCatalogApi(AccountRepository.SignedIn(connection).AccessToken).AppCatalogGetAllAsync(storeType);
        }
    }
}
