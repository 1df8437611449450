/*
 * Hands out a SQLite connection chosen by a name string.
 */
using SQLite;

namespace Galnolio.DataAccess
{
    public interface IDatabase
    {
        SQLiteConnection GetConnection(string name);
    }
}
