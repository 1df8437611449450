/*
 * Builds the database path from the given name plus a .sqlite suffix, then registers the e_sqlite3
 * provider before it opens the connection.
 */
using System.IO;

using SQLite;
using SQLitePCL;

namespace Galnolio.DataAccess.Droid
{
    public class DroidDatabase : IDatabase
    {
        public DroidDatabase()
        {
        }

        public SQLiteConnection GetConnection(string name)
        {
            var dbPath = Path.Combine(new DroidPathHelper().DatabaseDirectory, string.Format("{0}.sqlite", name));

            raw.SetProvider(new SQLite3Provider_e_sqlite3());

            // Passing false stores DateTime values as text rather than as ticks.
            return new SQLiteConnection(dbPath, false);
        }
    }
}
