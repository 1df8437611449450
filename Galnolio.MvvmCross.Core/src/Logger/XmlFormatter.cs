/*
 * Builds one LogEntry element from the session's parameters, the level, the current UTC time and
 * the message, and returns it as text. Logger passes that text to the handler, which stores it and
 * posts it.
 */
using System;
using System.Xml.Linq;

namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// Turns an entry and the session's parameters into one XML element.
    /// </summary>
    public class XmlFormatter
    {
        public string Format(RequiredLogParameters parameters, LogLevel level, string message)
        {
            // A null parameter gives an empty element, and XElement escapes any markup in the
            // message.
            return new XElement("LogEntry",
                new XElement("AppId", parameters.AppId),
                new XElement("AppVersion", parameters.AppVersion),
                new XElement("DeviceId", parameters.DeviceId),
                new XElement("DeviceType", parameters.DeviceType),
                new XElement("SessionId", parameters.SessionId),
                new XElement("System", parameters.System),
                new XElement("SystemVersion", parameters.SystemVersion),
                new XElement("Level", level),
                new XElement("Time", DateTime.UtcNow.ToString("o")),
                new XElement("Message", message)).ToString();
        }
    }
}
