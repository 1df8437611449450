using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DravaLio.DataAccess;
using DravaLio.DataAccess.Entities;
using DravaLio.DataAccess.Models;
using DravaLio.Server;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using SQLite;
using Xunit;

namespace DravaLio.Tests.DataAccess
{
    /// <summary>
    /// The backend stand-in, started once in-process on a free 127.0.0.1 port.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Starts with a one-hour token lifetime; tests that need an expired token set the
        /// Backend's lifetime to zero and then restore it.
        /// </summary>
        public ServerFixture() {
            Url = "http://127.0.0.1:" + FreePort();
            App = Program.Start(Url, TimeSpan.FromHours(1));
            Backend = App.Services.GetRequiredService<Backend>();
        }

        public string Url { get; }
        public WebApplication App { get; }
        public Backend Backend { get; }

        /// <summary>
        /// Binding to port 0 lets the operating system choose a free port, which is read and then
        /// released by stopping the listener.
        /// </summary>
        public static int FreePort() {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Stops the web application synchronously.
        /// </summary>
        public void Dispose() => App.StopAsync().GetAwaiter().GetResult();
    }

    [Collection("Mvx")]
    public class DataAccessTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture server;
        /// <summary>
        /// A fresh database file for each test instance, deleted in Dispose once the connection is
        /// closed.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
        private readonly SQLiteConnection db;

        public DataAccessTests(ServerFixture server) {
            this.server = server;
            // The repositories take the API address from this variable; Dispose unsets it again.
            Environment.SetEnvironmentVariable("DRAVALIO_API_URL", server.Url);
            // In sqlite-net, false means DateTime values are stored as text rather than ticks.
            db = new SQLiteConnection(path, false);
            DatabaseBootstrapper.CreateDatabase(db);
        }

        public void Dispose() {
            Environment.SetEnvironmentVariable("DRAVALIO_API_URL", null);
            db.Close();
            File.Delete(path);
        }

        private async Task<AccountRepository> SignIn() {
            var account = new AccountRepository(db);
            await account.Login("code");
            return account;
        }

        /// <summary>
        /// ErrorCode is the HTTP status, or 0 when no response arrived at all, as the
        /// unreachable-port case checks.
        /// </summary>
        private static async Task<ApiException> Refused(int errorCode, Func<Task> call) {
            var exception = await Assert.ThrowsAsync<ApiException>(call);
            Assert.Equal(errorCode, exception.ErrorCode);
            return exception;
        }

        [Fact]
        public async Task SignInStoresTokensForTheCallsAndSignOutDropsThem() {
            var account = new AccountRepository(db);
            // An empty code is refused with a 400 whose JSON body carries the message.
            var refused = await Refused(400, () => account.Login(""));
            Assert.Equal("The authorization code is missing.", JsonConvert.DeserializeObject<ErrorModel>(refused.ErrorContent).Message);
            Assert.False(account.IsUserLoggedIn());

            await account.Login("code");
            Assert.True(account.IsUserLoggedIn());
            var profile = new ProfileRepository(db);
            Assert.Equal("Anna", (await profile.GetProfile()).FirstName);
            Assert.True((await profile.GetProfile()).CanSubmitReceipts);
            Assert.True((await profile.GetProfileAccess()).AccessToOfflineOD);

            // Unregistering works once; a second attempt for the same device is a 404.
            await account.UnregisterDevice("device-1");
            await Refused(404, () => account.UnregisterDevice("device-1"));

            // Once Clean has run, the repositories and RefreshToken throw AuthorizationException
            // rather than ApiException.
            account.Clean();
            Assert.False(account.IsUserLoggedIn());
            await Assert.ThrowsAsync<AuthorizationException>(() => profile.GetProfile());
            await Assert.ThrowsAsync<AuthorizationException>(() => account.RefreshToken());
        }

        [Fact]
        public async Task ExpiredTokenGives401UntilRefreshedAndARefusedRefreshGives400() {
            // A zero lifetime during sign-in makes the stored access token expire at once. The
            // lifetime is restored before the refresh so the new token lasts.
            server.Backend.TokenLifetime = TimeSpan.Zero;
            var account = await SignIn();
            server.Backend.TokenLifetime = TimeSpan.FromHours(1);
            var profile = new ProfileRepository(db);
            await Refused(401, () => profile.GetProfile());

            await account.RefreshToken();
            Assert.Equal("Anna", (await profile.GetProfile()).FirstName);

            // With the backend's refresh tokens cleared, the stored token is unknown and the
            // refresh is refused with a 400.
            lock (server.Backend) server.Backend.RefreshTokens.Clear();
            await Refused(400, () => account.RefreshToken());

            // Nothing listens on the new port, so the call fails without an HTTP response and its
            // ErrorCode is 0.
            Environment.SetEnvironmentVariable("DRAVALIO_API_URL", "http://127.0.0.1:" + ServerFixture.FreePort());
            await Refused(0, () => profile.GetProfile());
        }

        [Fact]
        public async Task NewsComeFromTheCacheUntilRefreshedAndDetailsBringTheirTokenAndImage() {
            await SignIn();
            var news = new NewsRepository(db);
            Assert.Equal(2, (await news.GetNews(false)).Count);
            server.Backend.News.Add(new News(3, "Late news", DateTimeOffset.UtcNow, "", "<p/>", "HR", false, null));
            try {
                Assert.Equal(new[] { 1, 2 }, (await news.GetNews(false)).Select(n => n.NewsID.Value));
                Assert.Equal(new[] { 3, 1, 2 }, (await news.GetNews(true)).Select(n => n.NewsID.Value));
            }
            finally {
                // The Backend is shared across the class, so the added item is removed even when
                // an assertion fails.
                server.Backend.News.RemoveAll(n => n.NewsID == 3);
            }

            var details = await news.GetNewsDetails(1);
            Assert.True(details.HasImage);
            Assert.StartsWith("Bearer ", news.SharePointAccessToken);
            await Refused(404, () => news.GetNewsDetails(99));

            var images = new ImageRepository(db);
            var image = await images.DownloadImage("https://portal.intranet.example/" + "/sites/news/canteen.png");
            Assert.Equal(Convert.FromBase64String(server.Backend.Images["sites/news/canteen.png"]), ((MemoryStream)image).ToArray());
            Assert.Equal(1, db.Table<Image>().Count());

            news.Clean();
            images.Clean();
            // After both Clean calls, the news and image tables are empty.
            Assert.Equal(0, db.Table<NewsItem>().Count() + db.Table<Image>().Count());
        }

        [Fact]
        public async Task DisturbancesAreListedAddedUpdatedAndPushed() {
            await SignIn();
            var repository = new DisturbanceRepository(db);
            var list = await repository.GetDisturbances();
            // ListItemId -1 marks a disturbance entered in the app. The list uses the item model's
            // status enum, while the details use the input model's.
            Assert.Contains(list, d => d.ListItemId == -1 && d.Status == ContactItemModel.StatusEnum.Openissue);
            Assert.Contains(list, d => d.ListItemId == 101 && d.Status == ContactItemModel.StatusEnum.Solvedwithworkaround);
            Assert.Equal(ContactInputModel.StatusEnum.SolvedWorkaround, (await repository.GetDisturbanceDetails(1, 101)).Status);

            var added = await repository.AddDisturbance("Lift stuck", "Lift B", null, ContactInputModel.StatusEnum.Problem);
            // A new id follows the highest listed id, and an item added in the app carries
            // ListItemId -1.
            Assert.Equal(list.Max(d => d.Id) + 1, added.Id);
            Assert.Equal(-1, added.ListItemId);
            await repository.UpdateDisturbance(added.Id.Value, "Lift stuck", "Lift B", "Use lift A", ContactInputModel.StatusEnum.SolvedWorkaround);
            var updated = await repository.GetDisturbanceDetails(added.Id.Value, -1);
            Assert.Equal("Use lift A", updated.Workaround);
            Assert.Equal(ContactInputModel.StatusEnum.SolvedWorkaround, updated.Status);

            await repository.SendPushNotification(added.Id.Value, -1, "Lift B works again");
            Assert.Contains(server.Backend.Pushes, p => p.Id == added.Id && p.Title == "Lift B works again");

            // Only disturbances entered in the app can be changed.
            await Refused(404, () => repository.UpdateDisturbance(1, "Mail", null, null, ContactInputModel.StatusEnum.Solved));
            // Item 1 exists under list 101, so asking for it under -1 is also a 404.
            await Refused(404, () => repository.GetDisturbanceDetails(1, -1));
        }

        [Fact]
        public async Task AppCatalogHoldsTheStoresEntries() {
            await SignIn();
            var apps = await new AppCatalogRepository(db).GetAppCatalog("Play");
            Assert.Equal(new[] { "Expenses", "Travel" }, apps.Select(a => a.Title));
            Assert.All(apps, a => Assert.StartsWith("com.example.", a.StoreUrl));
        }

        [Fact]
        public async Task ReceiptsAreSavedSentAndDeletedAndAnEmptyOneIsRefused() {
            await SignIn();
            var receipts = new ReceiptsRepository(db);
            // Two receipts saved locally with different bytes, so both their order and their
            // content can be checked on the server.
            receipts.SaveReceipt("receipt0", new MemoryStream(new byte[] { 1, 2 }));
            receipts.SaveReceipt("receipt1", new MemoryStream(new byte[] { 3 }));
            var stored = await receipts.GetReceipts();
            // The Backend's receipt list is shared across tests, so only the entries added after
            // this count are compared.
            var sentBefore = server.Backend.Receipts.Count;

            await receipts.SendReceipts(stored);
            Assert.Equal(new[] { new byte[] { 1, 2 }, new byte[] { 3 } }, server.Backend.Receipts.Skip(sentBefore));
            await receipts.DeleteReceipts();
            Assert.Empty(await receipts.GetReceipts());

            // An empty stream is refused with a 400, and the body's ModelState holds a message
            // under receipts.
            var refused = await Refused(400, () => receipts.SendReceipts(new List<Stream> { new MemoryStream() }));
            Assert.NotEmpty(JsonConvert.DeserializeObject<ErrorModel>(refused.ErrorContent).ModelState["receipts"]);
        }

        [Fact]
        public async Task RoomsNearbyShowFreeSlotsUntilBookedAndTheBookingCanBeCancelled() {
            await SignIn();
            var meetings = new MeetingRepository(db);
            // Two rooms near the given coordinates, each with eight free slots, and no meeting
            // booked yet.
            var rooms = await meetings.GetMeetingRooms(55.6765f, 12.5685f);
            var ids = rooms.Select(r => r.RoomId).ToList();
            Assert.Equal(new[] { "room-a", "room-b" }, ids);
            Assert.All(await meetings.GetAvailableRooms(ids), r => Assert.Equal(8, r.SlotsAvailable));
            Assert.Null(await meetings.GetMeeting());

            var now = DateTime.Now;
            // Rounds the current time down to the half hour by subtracting the remainder of its
            // ticks; for example, 10:47:12 becomes 10:30:00.
            var start = now.AddTicks(-(now.Ticks % TimeSpan.FromMinutes(30).Ticks));
            var id = await meetings.AddMeeting("room-a", start, start.AddHours(1), "Harbour");
            var slots = await meetings.GetAvailableRooms(ids);
            // A one-hour booking in room-a leaves it no free slots while room-b keeps all 8. A
            // second booking that overlaps the first is refused with a 400.
            Assert.Equal(new int?[] { 0, 8 }, slots.Select(s => s.SlotsAvailable));
            await Refused(400, () => meetings.AddMeeting("room-a", start.AddMinutes(30), start.AddHours(2), "Harbour"));

            var booked = await meetings.GetMeeting();
            Assert.Equal(id, booked.AppointmentId);
            Assert.Equal(start.AddHours(1), booked.EndDate);

            // Deleting removes the booking on the server too, and deleting the same id again is a
            // 404.
            await meetings.DeleteMeeting(id);
            Assert.Null(await meetings.GetMeeting());
            Assert.Empty(server.Backend.Bookings);
            await Refused(404, () => meetings.DeleteMeeting(id));
        }
    }
}
