using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Galnolio.MvvmCross.Logger;
using Xunit;

namespace DravaLio.Tests
{
    /// <summary>
    /// The logger as App.InitializeLogger builds it, posting to a listener on 127.0.0.1.
    /// Logger.Instance is global, so these share the "Mvx" collection.
    /// </summary>
    [Collection("Mvx")]
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID folder per test instance; Dispose deletes its parent.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dravalio-logs-" + Guid.NewGuid().ToString("N"), "Logs");
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> received = new List<string>();
        private readonly Uri uri;
        /// <summary>
        /// The status the listener answers with; a test sets 500 to make posting fail.
        /// </summary>
        private int status = 200;

        public LoggerTests()
        {
            // Binding port 0 lets the system pick a free port, which is read and released for the
            // HttpListener prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            uri = new Uri($"http://127.0.0.1:{port}/api/webapi/postlog/");
            listener.Prefixes.Add(uri.ToString());
            listener.Start();
            Task.Run(Listen);
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream))
                        lock (received)
                            received.Add(context.Request.ContentType + "|" + reader.ReadToEnd());
                    context.Response.StatusCode = status;
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose closes the listener, which ends the loop.
                    return;
                }
            }
        }

        private void StartSession(LogLevel level, string logFolder)
        {
            var parameters = new RequiredLogParameters { AppId = "DravaLio", AppVersion = "1.0(1)", DeviceId = "device", DeviceType = "phone", SessionId = Logger.NewSessionId(), System = "Android", SystemVersion = "14" };
            parameters.LogLevel = level;
            // The web handler posts application/xml to the listener; the file handler and the log
            // reader share one folder.
            Logger.SessionStart(parameters, new XmlFormatter(), new CombinedHandler(new WebHandler(uri, "application/xml"), new FileHandler(logFolder), new LogReader(logFolder)));
        }

        private List<string> Messages()
        {
            lock (received)
                return received.Select(body => XElement.Parse(body.Split('|')[1]).Element("Message").Value).ToList();
        }

        [Fact]
        public void SessionPostsEachEntryAsXmlAndKeepsNothingOnceSent()
        {
            StartSession(LogLevel.Info, folder);

            Logger.Instance.Info("started");

            var body = received.Single().Split('|');
            Assert.StartsWith("application/xml", body[0]);
            var entry = XElement.Parse(body[1]);
            Assert.Equal("DravaLio", entry.Element("AppId").Value);
            Assert.Equal("Info", entry.Element("Level").Value);
            Assert.Equal("started", entry.Element("Message").Value);
            // Sent successfully, the entry leaves nothing in storage.
            Assert.Empty(new LogReader(folder).StoredEntries());
        }

        [Fact]
        public void EntryRefusedByTheWebSideStaysStoredUntilTheNextSendSucceeds()
        {
            StartSession(LogLevel.Info, folder);
            status = 500;

            Logger.Instance.Error("refused");

            var reader = new LogReader(folder);
            // With a 500 answer, the entry stays as a stored file that the reader can list and
            // read.
            Assert.Contains("<Message>refused</Message>", reader.Read(reader.StoredEntries().Single()));

            status = 200;
            Logger.Instance.Warning("accepted");

            // The next successful send posts the stored entry again before the new one. The
            // refused entry therefore arrives twice in all, and the store ends up empty.
            Assert.Equal(new[] { "refused", "refused", "accepted" }, Messages());
            Assert.Empty(reader.StoredEntries());
        }

        [Fact]
        public void EntriesBelowTheSessionLevelAreDropped()
        {
            StartSession(LogLevel.Warning, folder);

            // At Warning level the Info entry is dropped, while Warning and Error pass.
            Logger.Instance.Info("dropped");
            Logger.Instance.Warning("kept");
            Logger.Instance.Error("kept too");

            Assert.Equal(new[] { "kept", "kept too" }, Messages());
        }

        [Fact]
        public void FailingHandlerDoesNotThrowIntoTheCaller()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(folder));
            // A file sitting where the log folder should be makes the file handler fail.
            File.WriteAllText(folder, "a file where the folder should be");
            StartSession(LogLevel.Info, folder);

            Logger.Instance.Error("lost");

            // Error does not throw here, and no post is recorded either.
            Assert.Empty(Messages());
        }

        public void Dispose()
        {
            // Closing the listener also stops the Listen loop.
            listener.Close();
            var root = Path.GetDirectoryName(folder);
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }
    }
}
