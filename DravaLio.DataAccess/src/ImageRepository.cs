/*
 * Reads and writes Image rows keyed by the full address string. Clean passes on to the base
 * Cleanup.
 */
using System.IO;
using System.Threading.Tasks;
using DravaLio.DataAccess.Entities;
using Galnolio.DataAccess;
using IO.Swagger.Api;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IImageRepository
    {
        Task<Stream> DownloadImage(string url);
        void Clean();
    }

    public class ImageRepository : BaseDbRepository<Image>, IImageRepository
    {
        public ImageRepository(SQLiteConnection connection) : base(connection) { }

        /// <summary>
        /// A cached image is answered from the device; any other is fetched through the backend and cached.
        /// </summary>
        public async Task<Stream> DownloadImage(string url) {
            Image image;
            lock (DatabaseLock) {
                // Find looks up by primary key, the exact url string, so addresses that differ
                // only in case or escaping are cached separately.
                image = Connection.Find<Image>(url);
            }
            if (image == null) {
                // The account lookup happens only on a cache miss, so cached images are still
                // returned when nobody is signed in.
                var data = await new ImageApi(AccountRepository.SignedIn(Connection).AccessToken).ImagesGetAsync(url).ConfigureAwait(false);
                image = new Image { Url = url, Data = data };
                Persist(image);
            }
            // Each call returns a new stream over the stored bytes, so callers can read and
            // dispose it independently.
            return new MemoryStream(image.Data);
        }

        public void Clean() {
            Cleanup();
        }
    }
}
