// Stands in for the backend's data: its state in memory, seeded from backend-data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace DravaLio.Server
{
    public record News(int NewsID, string NewsTitle, DateTimeOffset? Published, string Summary, string PageContent, string AuthorName, bool HasImage, string RollUpImage);
    public record Disturbance(int Id, int ListItemId, string Title, string Description, string Workaround, string Status, DateTimeOffset BreakdownStart);
    public record ContactInput(string Title, string Description, string Workaround, string Status);
    public record Push(int Id, int ListItemId, string Title);
    public record App(string StoreType, string Title, string Description, string StoreUrl, string ImageUrl);
    public record Room(string RoomId, string Name, string Location, int Capacity, bool S4BFacilities, double Latitude, double Longitude);
    public record Booking(string Id, string RoomId, DateTimeOffset Start, DateTimeOffset End, string Subject);

    public class Backend
    {
        /// <summary>
        /// The listItemId of a disturbance entered in the app rather than at the service desk.
        /// </summary>
        public const int Offline = -1;

        private static readonly TimeSpan Slot = TimeSpan.FromMinutes(30);

        public static Backend Load(string path) =>
            JsonSerializer.Deserialize<Backend>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web));

        public JsonObject Profile { get; set; }
        public JsonObject Access { get; set; }
        public List<string> Devices { get; set; }
        public List<News> News { get; set; }
        /// <summary>Image bytes (base64) by the path of their address.</summary>
        public Dictionary<string, string> Images { get; set; }
        public List<Disturbance> Disturbances { get; set; }
        public List<App> Apps { get; set; }
        public List<Room> Rooms { get; set; }
        public double RoomRadiusKm { get; set; }
        public int MaxSlots { get; set; }

        public TimeSpan TokenLifetime { get; set; }
        public Dictionary<string, DateTimeOffset> AccessTokens { get; } = new Dictionary<string, DateTimeOffset>();
        public HashSet<string> RefreshTokens { get; } = new HashSet<string>();
        public List<Push> Pushes { get; } = new List<Push>();
        public List<string> Logs { get; } = new List<string>();
        public List<byte[]> Receipts { get; } = new List<byte[]>();
        public List<Booking> Bookings { get; } = new List<Booking>();

        public object IssueTokens() {
            var access = Guid.NewGuid().ToString("N");
            var refresh = Guid.NewGuid().ToString("N");
            AccessTokens[access] = DateTimeOffset.UtcNow + TokenLifetime;
            RefreshTokens.Add(refresh);
            return new { access_token = access, refresh_token = refresh, token_type = "Bearer", expires_in = (int)TokenLifetime.TotalSeconds };
        }

        public bool IsValid(string authorization) {
            lock (this) {
                return authorization.StartsWith("Bearer ") && AccessTokens.TryGetValue(authorization.Substring(7), out var expiresOn) && expiresOn > DateTimeOffset.UtcNow;
            }
        }

        /// <summary>
        /// Free 30-minute slots in a row from the current half hour, up to MaxSlots.
        /// </summary>
        public int FreeSlots(string roomId) {
            var now = DateTimeOffset.UtcNow;
            var start = new DateTimeOffset(now.Ticks - now.Ticks % Slot.Ticks, TimeSpan.Zero);
            var free = 0;
            while (free < MaxSlots && !Bookings.Any(b => b.RoomId == roomId && b.Start < start + Slot * (free + 1) && b.End > start + Slot * free)) {
                free++;
            }
            return free;
        }

        public static double DistanceKm(double latitude1, double longitude1, double latitude2, double longitude2) {
            double Radians(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Radians(latitude2 - latitude1) / 2), 2)
                + Math.Cos(Radians(latitude1)) * Math.Cos(Radians(latitude2)) * Math.Pow(Math.Sin(Radians(longitude2 - longitude1) / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
