using System;
using Galnolio.DataAccess;
using SQLite;

namespace DravaLio.DataAccess.Entities
{
    /// <summary>
    /// The signed-in account: one row with the sign-in service's tokens.
    /// </summary>
    public class Account : BaseEntity
    {
        public const int SignedInId = 1;

        [PrimaryKey] public int Id { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime ExpiresOn { get; set; }
        public override object PrimaryKey => Id;
    }

    /// <summary>
    /// One entry of the cached news list.
    /// </summary>
    public class NewsItem : BaseEntity
    {
        [PrimaryKey] public int NewsID { get; set; }
        public string NewsTitle { get; set; }
        public DateTime? Published { get; set; }
        public override object PrimaryKey => NewsID;
    }

    /// <summary>
    /// A receipt image kept on the device until it is sent.
    /// </summary>
    public class Receipt : BaseEntity
    {
        [PrimaryKey] public string Name { get; set; }
        public byte[] Data { get; set; }
        public override object PrimaryKey => Name;
    }

    /// <summary>
    /// The user's booking of a meeting room.
    /// </summary>
    public class Meeting : BaseEntity
    {
        [PrimaryKey] public string AppointmentId { get; set; }
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public override object PrimaryKey => AppointmentId;
    }

    /// <summary>
    /// A downloaded image, kept by its address.
    /// </summary>
    public class Image : BaseEntity
    {
        [PrimaryKey] public string Url { get; set; }
        public byte[] Data { get; set; }
        public override object PrimaryKey => Url;
    }
}
