/*
 * Compile-time string constants shared by the core: an application id, a key, a contact phone
 * number and menu icon resource names.
 */
namespace DravaLio.Core
{
    public static class Constants
    {
        /// <summary>
        /// Being const, these values are copied into every assembly that uses them at compile time,
        /// so a change only takes effect once those callers are rebuilt.
        /// </summary>
        public const string AppId = "DravaLio";
        public const string Key = "com.alletra.dravalio";
        public const string AlletraContactPhoneNumber = "+ 45 55500100";

        //Icons

        public const string IconMenuHome = "icon_menu_home";
        public const string IconMenuNews = "icon_menu_news";
        public const string IconMenuMeeting = "icon_menu_meeting";
        public const string IconMenuAppCatalog = "icon_menu_app_catalog";
        public const string IconMenuContact = "icon_menu_contact";
        public const string IconMenuUserProfile = "icon_menu_user_profile";
        public const string IconMenuReceipts = "icon_menu_receipts";
    }
}
