using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galnolio.MvvmCross.Logger
{
    /// <summary>
    /// Reads back the entries stored in the folder, oldest first.
    /// </summary>
    public class LogReader
    {
        private readonly string folder;

        public LogReader(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// Paths of the stored entries, oldest first; none when the folder does not exist.
        /// </summary>
        public IList<string> StoredEntries()
        {
            if (!Directory.Exists(folder))
                return new List<string>();
            return Directory.GetFiles(folder, "*.xml").OrderBy(path => path, StringComparer.Ordinal).ToList();
        }

        public string Read(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
