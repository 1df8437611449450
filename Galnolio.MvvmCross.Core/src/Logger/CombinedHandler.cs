namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// Stores every entry in the folder, then sends what is stored, oldest first, removing each
    /// entry once the web side took it; what was not taken stays stored for the next entry.
    /// Safe to call from any thread. Logger catches what it throws.
    /// </summary>
    public class CombinedHandler
    {
        private readonly object sync = new object();
        private readonly WebHandler webHandler;
        private readonly FileHandler fileHandler;
        private readonly LogReader logReader;

        public CombinedHandler(WebHandler webHandler, FileHandler fileHandler, LogReader logReader)
        {
            this.webHandler = webHandler;
            this.fileHandler = fileHandler;
            this.logReader = logReader;
        }

        public void Handle(string entry)
        {
            lock (sync)
            {
                fileHandler.Store(entry);
                foreach (var path in logReader.StoredEntries())
                {
                    if (!webHandler.Send(logReader.Read(path)))
                        return;
                    fileHandler.Remove(path);
                }
            }
        }
    }
}
