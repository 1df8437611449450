using System;

namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// The session's logger: formats each entry at or above the session's level and hands it on.
    /// Never throws into the caller.
    /// </summary>
    public class Logger
    {
        public static Logger Instance { get; private set; }

        private readonly RequiredLogParameters parameters;
        private readonly XmlFormatter formatter;
        private readonly CombinedHandler handler;

        private Logger(RequiredLogParameters parameters, XmlFormatter formatter, CombinedHandler handler)
        {
            this.parameters = parameters;
            this.formatter = formatter;
            this.handler = handler;
        }

        public static string NewSessionId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Starts a session and makes it Instance.
        /// </summary>
        public static void SessionStart(RequiredLogParameters parameters, XmlFormatter formatter, CombinedHandler handler)
        {
            Instance = new Logger(parameters, formatter, handler);
        }

        public void Info(string message)
        {
            Log(LogLevel.Info, message);
        }

        public void Warning(string message)
        {
            Log(LogLevel.Warning, message);
        }

        public void Error(string message)
        {
            Log(LogLevel.Error, message);
        }

        private void Log(LogLevel level, string message)
        {
            if (level < parameters.LogLevel)
                return;
            try
            {
                handler.Handle(formatter.Format(parameters, level, message));
            }
            catch (Exception)
            {
                // logging must never break the caller
            }
        }
    }
}
