/*
 * Data shapes exchanged with the backend as JSON through Newtonsoft.Json. Most properties are
 * nullable, so a field missing from an answer stays null instead of taking a default. Disturbance
 * status has two enums: the list model's StatusEnum renames its members to the wire texts with
 * EnumMember, while ContactInputModel.StatusEnum uses the wire texts as member names, so both read
 * and write the same three strings.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    public class TokenModel
    {
        /// <summary>
        /// The snake_case names match the token answer's fields; the underscores would stop the
        /// plain property names from binding.
        /// </summary>
        [JsonProperty("access_token")] public string AccessToken { get; set; }
        [JsonProperty("refresh_token")] public string RefreshToken { get; set; }
        /// <summary>
        /// A lifetime in seconds, relative to when the answer arrived; AccountRepository turns it
        /// into an absolute UTC time.
        /// </summary>
        [JsonProperty("expires_in")] public int ExpiresIn { get; set; }
    }

    public class ProfileModel
    {
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string ImageUrl { get; set; }
        public bool? CanSubmitReceipts { get; set; }
    }

    public class ProfileAccessModel
    {
        public bool? AccessToOfflineOD { get; set; }
    }

    public class NewsListItemModel
    {
        public int? NewsID { get; set; }
        public string NewsTitle { get; set; }
        public DateTime? Published { get; set; }
    }

    public class NewsDetailsModel
    {
        public string Title { get; set; }
        public string Summary { get; set; }
        public string PageContent { get; set; }
        public string AuthorName { get; set; }
        public DateTime? InitialPublishDate { get; set; }
        public bool? HasImage { get; set; }
        public string RollUpImage { get; set; }
    }

    /// <summary>
    /// One disturbance of the list; its status travels as the text of ContactInputModel.StatusEnum.
    /// </summary>
    public class ContactItemModel
    {
        /// <summary>
        /// StringEnumConverter makes values travel as their EnumMember text, so
        /// Solvedwithworkaround is read from and written as "SolvedWorkaround".
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {
            [EnumMember(Value = "Problem")] Openissue,
            [EnumMember(Value = "SolvedWorkaround")] Solvedwithworkaround,
            [EnumMember(Value = "Solved")] Solved
        }

        public int? Id { get; set; }
        public int? ListItemId { get; set; }
        public string Title { get; set; }
        public DateTime? BreakdownStart { get; set; }
        public StatusEnum? Status { get; set; }
    }

    public class ContactDetailsModel
    {
        public int? ListItemId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Workaround { get; set; }
        /// <summary>
        /// The details use the input enum, whose member names already match the wire texts.
        /// </summary>
        public ContactInputModel.StatusEnum? Status { get; set; }
    }

    public class ContactInputModel
    {
        /// <summary>
        /// The converter writes the member name instead of its number, so Problem is sent as
        /// "Problem" rather than 0.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum { Problem, Solved, SolvedWorkaround }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Workaround { get; set; }
        public StatusEnum? Status { get; set; }
    }

    public class PushNotificationInputModel
    {
        public int? ListItemId { get; set; }
        public string Title { get; set; }
    }

    public class AppCatalogGetAllItemModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string StoreUrl { get; set; }
        public string ImageUrl { get; set; }
    }

    public class MeetingOfficeRoomModel
    {
        public string RoomId { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public int? Capacity { get; set; }
        public bool? S4BFacilities { get; set; }
    }

    public class GetMeetingAvailableRoomsOutputModel
    {
        public string RoomId { get; set; }
        public int? SlotsAvailable { get; set; }
    }

    public class MeetingInputModel
    {
        public string RoomId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public string Subject { get; set; }
    }
}
