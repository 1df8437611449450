// Stands in for the app's backend REST API and the sign-in service's token step (code or refresh token for tokens).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DravaLio.Server
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--TokenLifetimeSeconds 3600]
        /// </summary>
        public static void Main(string[] args) {
            Build(args).Run();
        }

        /// <summary>
        /// Starts the server in-process on url; the caller stops it with StopAsync.
        /// </summary>
        public static WebApplication Start(string url, TimeSpan tokenLifetime) {
            var app = Build(new[] { "--urls", url, "--TokenLifetimeSeconds", tokenLifetime.TotalSeconds.ToString(CultureInfo.InvariantCulture) });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static WebApplication Build(string[] args) {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            var backend = Backend.Load(Path.Combine(AppContext.BaseDirectory, "backend-data.json"));
            backend.TokenLifetime = TimeSpan.FromSeconds(builder.Configuration.GetValue("TokenLifetimeSeconds", 3600.0));
            builder.Services.AddSingleton(backend);
            var app = builder.Build();

            // Every /api call needs a bearer token that the token step issued and that has not expired.
            app.Use(async (context, next) => {
                if (context.Request.Path.StartsWithSegments("/api") && !backend.IsValid(context.Request.Headers.Authorization.ToString())) {
                    context.Response.StatusCode = 401;
                    await context.Response.WriteAsJsonAsync(new { message = "Authorization has been denied for this request." });
                    return;
                }
                await next();
            });

            app.MapPost("/oauth2/token", async (HttpRequest request) => {
                var form = await request.ReadFormAsync();
                lock (backend) {
                    // Any grant type other than refresh_token gets tokens for any non-empty code.
                    // An OAuth 2.0 server checks the code, the client and the redirect address,
                    // and reports a failure with an error field such as invalid_grant rather than
                    // a message.
                    if (form["grant_type"] == "refresh_token") {
                        if (!backend.RefreshTokens.Remove(form["refresh_token"].ToString())) {
                            return Results.BadRequest(new { message = "The refresh token is not valid." });
                        }
                    }
                    else if (string.IsNullOrEmpty(form["code"])) {
                        return Results.BadRequest(new { message = "The authorization code is missing." });
                    }
                    return Results.Json(backend.IssueTokens());
                }
            });

            // Stands in for the log service the app's logger posts to (DRAVALIO_LOG_URL points here).
            app.MapPost("/logs", async (HttpRequest request) => {
                var entry = await new StreamReader(request.Body).ReadToEndAsync();
                lock (backend) { backend.Logs.Add(entry); }
            });
            // Stands in for the gateway that hands out the crash reporter's token (DRAVALIO_GATEWAY_URL points here).
            app.MapPost("/gateway", () => new { Name = "TestFairy", Value = Guid.NewGuid().ToString("N") });
            app.MapGet("/api/profile", () => backend.Profile);
            app.MapGet("/api/profile/access", () => backend.Access);
            app.MapDelete("/api/devices/{id}", (string id) => {
                lock (backend) return Done(backend.Devices.Remove(id));
            });

            app.MapGet("/api/news", () => backend.News.OrderByDescending(n => n.Published).Select(n => new { n.NewsID, n.NewsTitle, n.Published }));
            app.MapGet("/api/news/{id:int}", (int id) => Found(backend.News.Where(n => n.NewsID == id).Select(n => new {
                Title = n.NewsTitle, n.Summary, n.PageContent, n.AuthorName, InitialPublishDate = n.Published, n.HasImage, n.RollUpImage }).FirstOrDefault()));
            app.MapGet("/api/news/token", () => Results.Json(Guid.NewGuid().ToString("N")));
            app.MapGet("/api/images", (string url) => backend.Images.TryGetValue(new Uri(url).AbsolutePath.TrimStart('/'), out var data)
                ? Results.Bytes(Convert.FromBase64String(data), "image/png") : Found(null));

            app.MapGet("/api/contacts", () => {
                lock (backend) return backend.Disturbances.Select(d => new { d.Id, d.ListItemId, d.Title, d.BreakdownStart, d.Status }).ToList();
            });
            // A push link ".../contacts/<id>" names no list item: the app then asks with listItemId 0 and the id alone counts.
            app.MapGet("/api/contacts/{id:int}", (int id, int listItemId) => {
                lock (backend) return Found(backend.Disturbances.FirstOrDefault(d => d.Id == id && (d.ListItemId == listItemId || listItemId == 0)));
            });
            app.MapPost("/api/contacts", (ContactInput input) => {
                lock (backend) {
                    var disturbance = new Disturbance(backend.Disturbances.Select(d => d.Id).DefaultIfEmpty().Max() + 1, Backend.Offline,
                        input.Title, input.Description, input.Workaround, input.Status, DateTimeOffset.UtcNow);
                    backend.Disturbances.Add(disturbance);
                    return disturbance;
                }
            });
            app.MapPut("/api/contacts/{id:int}", (int id, ContactInput input) => {
                lock (backend) {
                    var index = backend.Disturbances.FindIndex(d => d.Id == id && d.ListItemId == Backend.Offline);
                    if (index >= 0) {
                        backend.Disturbances[index] = backend.Disturbances[index] with { Title = input.Title, Description = input.Description, Workaround = input.Workaround, Status = input.Status };
                    }
                    return Done(index >= 0);
                }
            });
            app.MapPost("/api/contacts/{id:int}/push", (int id, Push push) => {
                lock (backend) {
                    var known = backend.Disturbances.Any(d => d.Id == id && d.ListItemId == push.ListItemId);
                    if (known) {
                        backend.Pushes.Add(push with { Id = id });
                    }
                    return Done(known);
                }
            });

            app.MapGet("/api/appcatalog", (string storeType) => backend.Apps.Where(a => a.StoreType == storeType));

            app.MapPost("/api/receipts", async (HttpRequest request) => {
                var files = request.HasFormContentType ? (await request.ReadFormAsync()).Files : null;
                if (files == null || files.Count == 0 || files.Any(f => f.Length == 0)) {
                    return Results.BadRequest(new { message = "The receipts were not stored.",
                        modelState = new Dictionary<string, string[]> { { "receipts", new[] { "Every receipt needs an image." } } } });
                }
                var received = new List<byte[]>();
                foreach (var file in files) {
                    var buffer = new MemoryStream();
                    await file.CopyToAsync(buffer);
                    received.Add(buffer.ToArray());
                }
                lock (backend) backend.Receipts.AddRange(received);
                return Results.NoContent();
            });

            app.MapGet("/api/meetings/rooms", (double latitude, double longitude) => backend.Rooms
                .Select(r => new { Room = r, Km = Backend.DistanceKm(latitude, longitude, r.Latitude, r.Longitude) })
                .Where(r => r.Km <= backend.RoomRadiusKm).OrderBy(r => r.Km).Select(r => r.Room));
            app.MapPost("/api/meetings/available", (List<string> roomIds) => {
                lock (backend) return roomIds.Where(id => backend.Rooms.Any(r => r.RoomId == id))
                    .Select(id => new { RoomId = id, SlotsAvailable = backend.FreeSlots(id) }).ToList();
            });
            app.MapPost("/api/meetings", (Booking input) => {
                lock (backend) {
                    if (!backend.Rooms.Any(r => r.RoomId == input.RoomId) || input.End <= input.Start
                        || backend.Bookings.Any(b => b.RoomId == input.RoomId && b.Start < input.End && b.End > input.Start)) {
                        return Results.BadRequest(new { message = "The room is not free at that time." });
                    }
                    var booking = input with { Id = Guid.NewGuid().ToString("N") };
                    backend.Bookings.Add(booking);
                    return Results.Json(booking.Id);
                }
            });
            app.MapDelete("/api/meetings/{id}", (string id) => {
                lock (backend) return Done(backend.Bookings.RemoveAll(b => b.Id == id) > 0);
            });
            return app;
        }

        private static IResult Found(object value) => value == null ? Results.NotFound(new { message = "Not found." }) : Results.Ok(value);

        private static IResult Done(bool found) => found ? Results.NoContent() : Found(null);
    }
}
