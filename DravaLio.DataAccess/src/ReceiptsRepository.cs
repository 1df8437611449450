using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DravaLio.DataAccess.Entities;
using Galnolio.DataAccess;
using IO.Swagger.Api;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IReceiptsRepository
    {
        Task<List<Stream>> GetReceipts();
        void SaveReceipt(string name, Stream stream);
        Task SendReceipts(List<Stream> streams);
        Task DeleteReceipts();
    }

    /// <summary>
    /// Receipt images kept on the device until they are sent; a refused upload gives ApiException
    /// 400 with an ErrorModel body.
    /// </summary>
    public class ReceiptsRepository : BaseDbRepository<Receipt>, IReceiptsRepository
    {
        public ReceiptsRepository(SQLiteConnection connection) : base(connection) { }

        public Task<List<Stream>> GetReceipts() {
            lock (DatabaseLock) {
                return Task.FromResult(Connection.Table<Receipt>().ToList().Select(r => (Stream)new MemoryStream(r.Data)).ToList());
            }
        }

        /// <summary>
        /// A receipt saved under an existing name replaces it.
        /// </summary>
        public void SaveReceipt(string name, Stream stream) {
            Persist(new Receipt { Name = name, Data = ReadAll(stream) });
        }

        public Task SendReceipts(List<Stream> streams) {
            var content = new MultipartFormDataContent();
            for (int i = 0; i < streams.Count; i++) {
                content.Add(new ByteArrayContent(ReadAll(streams[i])), "receipts", string.Format("receipt{0}.jpg", i));
            }
            return new ReceiptsApi(AccountRepository.SignedIn(Connection).AccessToken).ReceiptsPostAsync(content);
        }

        public Task DeleteReceipts() {
            Cleanup();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the whole stream from its start and leaves it rewound, as the screen keeps showing it.
        /// </summary>
        private static byte[] ReadAll(Stream stream) {
            var buffer = new MemoryStream();
            if (stream.CanSeek) {
                stream.Position = 0;
            }
            stream.CopyTo(buffer);
            if (stream.CanSeek) {
                stream.Position = 0;
            }
            return buffer.ToArray();
        }
    }
}
