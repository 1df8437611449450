/*
 * Typed wrappers over the shared ApiClient, one class per backend area. Each method builds a
 * relative path, escaping free-text segments and query values with Uri.EscapeDataString. It then
 * calls CallAsync to get the answer deserialized from JSON, or SendAsync when only success
 * matters. Bodies that are already HttpContent, such as the token form and the receipt upload, go
 * out unchanged, and any other body object is serialized to JSON by ApiClient. Failed answers
 * surface as ApiException from ApiClient.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public class AccountApi : ApiClient
    {
        /// <summary>
        /// The token defaults to null so the token step can be called before sign-in. With no
        /// token, ApiClient adds no Authorization header.
        /// </summary>
        public AccountApi(string accessToken = null) : base(accessToken) { }

        /// <summary>
        /// The sign-in service's token step: an authorization code or a refresh token for tokens.
        /// </summary>
        public Task<TokenModel> TokenPostAsync(Dictionary<string, string> form) =>
            CallAsync<TokenModel>(HttpMethod.Post, "oauth2/token", new FormUrlEncodedContent(form));

        /// <summary>
        /// The device id is escaped so characters such as '/' stay inside one path segment.
        /// </summary>
        public Task DevicesDeleteAsync(string deviceId) =>
            SendAsync(HttpMethod.Delete, "api/devices/" + Uri.EscapeDataString(deviceId));
    }

    public class ProfileApi : ApiClient
    {
        public ProfileApi(string accessToken) : base(accessToken) { }

        public Task<ProfileModel> ProfileGetAsync() => CallAsync<ProfileModel>(HttpMethod.Get, "api/profile");

        public Task<ProfileAccessModel> ProfileGetAccessAsync() => CallAsync<ProfileAccessModel>(HttpMethod.Get, "api/profile/access");
    }

    public class NewsApi : ApiClient
    {
        public NewsApi(string accessToken) : base(accessToken) { }

        public Task<List<NewsListItemModel>> NewsGetAllAsync() => CallAsync<List<NewsListItemModel>>(HttpMethod.Get, "api/news");

        public Task<NewsDetailsModel> NewsGetAsync(int id) => CallAsync<NewsDetailsModel>(HttpMethod.Get, "api/news/" + id);

        /// <summary>
        /// The answer is deserialized as a JSON string value, not read as raw text.
        /// </summary>
        public Task<string> NewsGetSharePointTokenAsync() => CallAsync<string>(HttpMethod.Get, "api/news/token");
    }

    public class ImageApi : ApiClient
    {
        public ImageApi(string accessToken) : base(accessToken) { }

        /// <summary>
        /// The backend fetches the image at url and answers with its bytes.
        /// </summary>
        public async Task<byte[]> ImagesGetAsync(string url) {
            // SendAsync is used instead of CallAsync because the body is raw image bytes, not
            // JSON.
            var response = await SendAsync(HttpMethod.Get, "api/images?url=" + Uri.EscapeDataString(url)).ConfigureAwait(false);
            return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
        }
    }

    public class ContactApi : ApiClient
    {
        public ContactApi(string accessToken) : base(accessToken) { }

        public Task<List<ContactItemModel>> ContactGetAllAsync() => CallAsync<List<ContactItemModel>>(HttpMethod.Get, "api/contacts");

        public Task<ContactDetailsModel> ContactGetAsync(int id, int listItemId) =>
            CallAsync<ContactDetailsModel>(HttpMethod.Get, string.Format("api/contacts/{0}?listItemId={1}", id, listItemId));

        public Task<ContactItemModel> ContactPostAsync(ContactInputModel input) => CallAsync<ContactItemModel>(HttpMethod.Post, "api/contacts", input);

        public Task ContactPutAsync(int id, ContactInputModel input) => SendAsync(HttpMethod.Put, "api/contacts/" + id, input);

        public Task ContactPushAsync(int id, PushNotificationInputModel input) => SendAsync(HttpMethod.Post, string.Format("api/contacts/{0}/push", id), input);
    }

    public class AppCatalogApi : ApiClient
    {
        public AppCatalogApi(string accessToken) : base(accessToken) { }

        public Task<List<AppCatalogGetAllItemModel>> AppCatalogGetAllAsync(string storeType) =>
            CallAsync<List<AppCatalogGetAllItemModel>>(HttpMethod.Get, "api/appcatalog?storeType=" + Uri.EscapeDataString(storeType));
    }

    public class ReceiptsApi : ApiClient
    {
        public ReceiptsApi(string accessToken) : base(accessToken) { }

        public Task ReceiptsPostAsync(MultipartFormDataContent files) => SendAsync(HttpMethod.Post, "api/receipts", files);
    }

    public class MeetingApi : ApiClient
    {
        public MeetingApi(string accessToken) : base(accessToken) { }

        public Task<List<MeetingOfficeRoomModel>> MeetingGetRoomsAsync(float latitude, float longitude) =>
            CallAsync<List<MeetingOfficeRoomModel>>(HttpMethod.Get, string.Format(CultureInfo.InvariantCulture, "api/meetings/rooms?latitude={0}&longitude={1}", latitude, longitude));

        public Task<List<GetMeetingAvailableRoomsOutputModel>> MeetingGetAvailableRoomsAsync(List<string> roomIds) =>
            CallAsync<List<GetMeetingAvailableRoomsOutputModel>>(HttpMethod.Post, "api/meetings/available", roomIds);

        /// <summary>
        /// The new appointment id comes back as a JSON string value.
        /// </summary>
        public Task<string> MeetingPostAsync(MeetingInputModel input) => CallAsync<string>(HttpMethod.Post, "api/meetings", input);

        public Task MeetingDeleteAsync(string appointmentId) => SendAsync(HttpMethod.Delete, "api/meetings/" + Uri.EscapeDataString(appointmentId));
    }
}
