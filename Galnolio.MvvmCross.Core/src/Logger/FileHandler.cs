using System;
using System.IO;
using System.Threading;

namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// Stores each entry as one file in the folder (created when missing); names sort oldest first.
    /// </summary>
    public class FileHandler
    {
        private static long counter;
        private readonly string folder;

        public FileHandler(string folder)
        {
            this.folder = folder;
        }

        public void Store(string entry)
        {
            Directory.CreateDirectory(folder);
            var name = string.Format("{0:D19}-{1:D10}.xml", DateTime.UtcNow.Ticks, Interlocked.Increment(ref counter));
            File.WriteAllText(Path.Combine(folder, name), entry);
        }

        public void Remove(string path)
        {
            File.Delete(path);
        }
    }
}
