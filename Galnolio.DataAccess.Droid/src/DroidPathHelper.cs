/*
 * Gives the folders used for data: the database directory is the Personal special folder, and the
 * temporary directory is its cache subfolder.
 */
using System;
using System.IO;

namespace Galnolio.DataAccess.Droid
{
    public class DroidPathHelper : IPathHelper
    {
        public DroidPathHelper()
        {

        }
        public string DatabaseDirectory
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        public string TemporaryDirectory
        {
            get
            {
                // The path is only combined here, and nothing in this code creates the cache
                // folder.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cache");
            }
        }
    }
}
