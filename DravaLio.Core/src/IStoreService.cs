/*
 * Lists external apps that can be opened by name, and a store contract that opens an app by that
 * enum or by string id.
 */
namespace DravaLio.Core
{
    public enum ExternalAppName
    {
        OfficeLens,
        CamScanner,
        EvernoteScannable
    }

    public interface IStoreService
    {
        string StoreType { get; }
        void OpenApplication(ExternalAppName appName);
        void OpenApplication(string id);
    }

}
