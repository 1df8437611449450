namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// Severity of a log entry, lowest first; entries below the session's level are dropped.
    /// </summary>
    public enum LogLevel
    {
        Info,
        Warning,
        Error
    }
}
