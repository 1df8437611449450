namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// What every entry of a session carries, and the lowest level that is logged.
    /// </summary>
    public class RequiredLogParameters
    {
        public string AppId { get; set; }
        public string AppVersion { get; set; }
        public string DeviceId { get; set; }
        public string DeviceType { get; set; }
        public string SessionId { get; set; }
        public string System { get; set; }
        public string SystemVersion { get; set; }
        public LogLevel LogLevel { get; set; }
    }
}
