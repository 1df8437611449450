/*
 * Enumerations and a read-only contract describing the device and app: identifiers, OS name and
 * version, platform, phone-or-pad idiom, model, current language, and release and build versions.
 */
namespace Galnolio.MvvmCross.Core
{
    public enum PlatformType
    {
        IOS,
        Droid,
        Windows,
        WindowsPhone
    }

    public enum IdiomType
    {
        Phone,
        Pad
    }

    /// <summary>
    /// Device information.
    /// </summary>
    public interface IDeviceInformation
    {
        string ID { get; }

        string Name { get; }

        string System { get; }

        string SystemVersion { get; }

        PlatformType Platform { get; }

        IdiomType Idiom { get; }

        string Model { get; }

        string CurrentLanguage { get; }

        string ReleaseVersion { get; }

        string BuildVersion { get; }
    }
}
