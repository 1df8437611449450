/*
 * Menu tabs with explicit values 0 to 6 fixing their numbering.
 */
namespace DravaLio.Core.Enumerations
{
    public enum MenuTab
    {
        MenuHome = 0,
        MenuIntranetNews = 1,
        MenuReceipts = 2,
        MenuMeetingRooms = 3,
        MenuAppCatalog = 4,
        MenuContact = 5,
        MenuUserProfile = 6
    }
}
