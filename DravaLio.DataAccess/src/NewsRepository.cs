/*
 * Keeps a local copy of the news list in NewsItem rows, while details and the portal token are
 * fetched live. GetNews and GetNewsDetails both take the access token through
 * AccountRepository.SignedIn. GetNewsDetails must run before SharePointAccessToken holds a value.
 */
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
    public interface INewsRepository
    {
        Task<List<NewsListItemModel>> GetNews(bool refresh);
        Task<NewsDetailsModel> GetNewsDetails(int id);
        string SharePointAccessToken { get; }
        void Clean();
    }

    public class NewsRepository : BaseDbRepository<NewsItem>, INewsRepository
    {
        public NewsRepository(SQLiteConnection connection) : base(connection) { }

        /// <summary>
        /// The Authorization header value for the intranet portal, set by GetNewsDetails.
        /// </summary>
        public string SharePointAccessToken { get; private set; }

        /// <summary>
        /// Without refresh the cached list is returned when it holds news; otherwise the list is
        /// fetched and replaces the cache.
        /// </summary>
        public async Task<List<NewsListItemModel>> GetNews(bool refresh) {
            if (!refresh) {
                List<NewsItem> cached;
                lock (DatabaseLock) {
                    cached = Connection.Table<NewsItem>().ToList();
                }
                if (cached.Count > 0) {
                    // Cached items come back newest first, and items with no Published date sort
                    // last.
                    return cached.Select(n => new NewsListItemModel { NewsID = n.NewsID, NewsTitle = n.NewsTitle, Published = n.Published })
                        .OrderByDescending(n => n.Published).ToList();
                }
            }
            // A refresh or an empty cache reaches this call. The backend list is returned in the
            // order the backend sent it.
            var news = await new NewsApi(AccountRepository.SignedIn(Connection).AccessToken).NewsGetAllAsync().ConfigureAwait(false);
            Cleanup();
            // Items without a NewsID are still returned to the caller but are not cached, since
            // the key cannot be null.
            Insert(news.Where(n => n.NewsID.HasValue).Select(n => new NewsItem { NewsID = n.NewsID.Value, NewsTitle = n.NewsTitle, Published = n.Published }).ToList());
            return news;
        }

        public async Task<NewsDetailsModel> GetNewsDetails(int id) {
            var api = new NewsApi(AccountRepository.SignedIn(Connection).AccessToken);
            var details = await api.NewsGetAsync(id).ConfigureAwait(false);
            // The portal token is fetched after the details, so a failed details call leaves the
            // previous token in place.
            SharePointAccessToken = "Bearer " + await api.NewsGetSharePointTokenAsync().ConfigureAwait(false);
            return details;
        }

        public void Clean() {
            Cleanup();
        }
    }
}
