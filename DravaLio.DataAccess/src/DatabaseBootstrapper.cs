using DravaLio.DataAccess.Entities;
using SQLite;

namespace DravaLio.DataAccess
{
    public static class DatabaseBootstrapper
    {
        /// <summary>
        /// Creates the repositories' tables; tables that exist already are kept.
        /// </summary>
        public static void CreateDatabase(SQLiteConnection connection) {
            connection.CreateTable<Account>();
            connection.CreateTable<NewsItem>();
            connection.CreateTable<Receipt>();
            connection.CreateTable<Meeting>();
            connection.CreateTable<Image>();
        }
    }
}
