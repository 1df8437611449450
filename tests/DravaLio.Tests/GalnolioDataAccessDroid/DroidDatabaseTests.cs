/*
 * Checks that DroidDatabase.GetConnection gives a working SQLite connection whose file lies in the
 * folder DroidPathHelper reports. HOME and XDG_CONFIG_HOME point at a new temporary folder, so the
 * personal folder resolves inside it. In finally, both variables are put back and the temporary
 * folder is removed, whether the assertions pass or not.
 */
using System;
using System.IO;
using System.Linq;
using Galnolio.DataAccess.Droid;
using SQLite;
using Xunit;

namespace DravaLio.Tests.GalnolioDataAccessDroid
{
    /// <summary>
    /// Changes HOME, so it runs in the Mvx collection with the other tests that touch global state.
    /// </summary>
    [Collection("Mvx")]
    public class DroidDatabaseTests
    {
        public class Note
        {
            /// <summary>
            /// AutoIncrement lets the insert below leave Id unset.
            /// </summary>
            [PrimaryKey, AutoIncrement]
            public int Id { get; set; }

            public string Text { get; set; }
        }

        [Fact]
        public void GetConnection_GivesAWorkingDatabaseNamedAfterItInThePersonalFolder()
        {
            var home = Path.Combine(Path.GetTempPath(), "dravalio-home-" + Guid.NewGuid().ToString("N"));
            // Saved before the change so that finally can restore them; a null restores an unset
            // variable.
            var oldHome = Environment.GetEnvironmentVariable("HOME");
            var oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            try
            {
                Environment.SetEnvironmentVariable("HOME", home);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
                // The device's personal folder always exists; here it is made under the temporary home.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
                // Read while the temporary HOME is set, so the folder it gives should lie under
                // that home.
                var folder = new DroidPathHelper().DatabaseDirectory;

                using (var connection = new DroidDatabase().GetConnection("app"))
                {
                    connection.CreateTable<Note>();
                    connection.Insert(new Note { Text = "kept" });

                    Assert.Equal("kept", connection.Table<Note>().Single().Text);
                }

                Assert.StartsWith(home, folder);
                // The connection named app is stored on disk as app.sqlite in that folder.
                Assert.True(File.Exists(Path.Combine(folder, "app.sqlite")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", oldHome);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                if (Directory.Exists(home))
                {
                    Directory.Delete(home, true);
                }
            }
        }
    }
}
