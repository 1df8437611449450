/*
 * Tests the data-access base repositories against real endpoints. BaseDbRepository runs over a
 * throwaway SQLite file, and BaseWebRepository and FormUrlEncoder run against an HttpListener on
 * the loopback address. The database test takes one repository through persist, insert, update,
 * delete and cleanup in order, then closes the connection to see how Exists and Cleanup answer
 * afterwards. The web test starts a serving task that records exactly four requests, sends one
 * request per verb, then compares what arrived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Galnolio.DataAccess;
using SQLite;
using Xunit;

namespace DravaLio.Tests.GalnolioDataAccess
{
    public class Note : BaseEntity
    {
        [PrimaryKey] public int Id { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Exposes Id, the column marked [PrimaryKey], as the entity's key.
        /// </summary>
        public override object PrimaryKey => Id;
    }

    public class BaseDbRepositoryTests
    {
        [Fact]
        public void PersistsInsertsUpdatesDeletesAndCleansUpOnASqliteFile()
        {
            // A GUID file name in the temp folder keeps each run apart from earlier runs.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            var connection = new SQLiteConnection(path, false);
            connection.CreateTable<Note>();
            var repository = new BaseDbRepository<Note>(connection);

            // Persisting Id 1 twice leaves a single row holding the second text, so the check
            // below reads b rather than a.
            repository.Persist(new Note { Id = 1, Text = "a" });
            repository.Persist(new Note { Id = 1, Text = "b" });
            repository.Insert(new List<Note> { new Note { Id = 2, Text = "c" }, new Note { Id = 3, Text = "d" } });
            repository.Update(new Note { Id = 3, Text = "e" });
            Assert.Equal(new[] { "b", "c", "e" }, connection.Table<Note>().OrderBy(n => n.Id).Select(n => n.Text).ToArray());
            // A plain Insert on an existing key (2) fails with the SQLite constraint error, unlike
            // Persist.
            Assert.Throws<SQLiteException>(() => repository.Insert(new Note { Id = 2 }));

            repository.Delete(new Note { Id = 2 });
            // Deleting a key that was never stored (9) does not throw.
            repository.Delete(new Note { Id = 9 });
            Assert.False(repository.Exists(new Note { Id = 2 }));
            Assert.True(repository.Exists(new Note { Id = 3 }));

            // Cleanup empties the table and reports true.
            Assert.True(repository.Cleanup());
            Assert.Equal(0, connection.Table<Note>().Count());
            connection.Close();
            // Once the connection is closed, Exists answers false and Cleanup reports false
            // instead of throwing.
            Assert.False(repository.Exists(new Note { Id = 3 }));
            Assert.False(repository.Cleanup());
            File.Delete(path);
        }
    }

    public class BaseWebRepositoryTests
    {
        /// <summary>
        /// Reaches the protected Get, Post, Put and Delete of BaseWebRepository through one switch
        /// on the verb name. Any name not matched falls through to Delete with id 7.
        /// </summary>
        private class EchoRepository : BaseWebRepository
        {
            public EchoRepository(string url) : base(url) { }
            public Task<HttpResponseMessage> Verb(string verb) => verb switch
            {
                "GET" => Get("items"),
                "POST" => Post("items", FormUrlEncoder.Encode(new Dictionary<string, string> { { "a", "1" }, { "b", "x y" } }), ContentType.Form),
                "PUT" => Put("items", "{}", ContentType.Json),
                _ => Delete("items", "7"),
            };
        }

        [Fact]
        public void FormUrlEncoderJoinsEscapedPairsThatReadBackAndGivesEmptyForNone()
        {
            // The value holds &, = and +, which would split or change unless escaped. Reading it
            // back whole from HttpUtility.ParseQueryString, with a count of 2, shows that each
            // pair is escaped.
            var form = HttpUtility.ParseQueryString(FormUrlEncoder.Encode(new Dictionary<string, string> { { "a", "1" }, { "b", "Tea & cake = 2+1" } }));
            Assert.Equal((2, "1", "Tea & cake = 2+1"), (form.Count, form["a"], form["b"]));
            // Null and an empty dictionary both give an empty string.
            Assert.Equal(string.Empty, FormUrlEncoder.Encode(null));
            Assert.Equal(string.Empty, FormUrlEncoder.Encode(new Dictionary<string, string>()));
        }

        [Fact]
        public async Task SendsEachVerbToUrlSlashAction()
        {
            // Random.Next excludes its upper bound, so the port falls between 20000 and 39999.
            var port = new Random().Next(20000, 40000);
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var seen = new List<string>();
            // The loop serves exactly four requests, one per verb, and then ends. Awaiting it
            // below therefore confirms that all four arrived.
            var serve = Task.Run(async () =>
            {
                for (var i = 0; i < 4; i++)
                {
                    var context = await listener.GetContextAsync();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // GET and DELETE have no content type and no body; Trim drops the trailing
                    // spaces those empty parts leave.
                    seen.Add($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {context.Request.ContentType} {body}".Trim());
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                }
            });
            var repository = new EchoRepository($"http://127.0.0.1:{port}/api");
            foreach (var verb in new[] { "GET", "POST", "PUT", "DELETE" })
                Assert.Equal(HttpStatusCode.OK, (await repository.Verb(verb)).StatusCode);
            await serve;
            listener.Stop();
            // The action is joined to the base path /api with a slash. The form body escapes the
            // space as +. Delete adds the id as one more path segment.
            Assert.Equal(new[] {
                "GET /api/items",
                "POST /api/items application/x-www-form-urlencoded; charset=utf-8 a=1&b=x+y",
                "PUT /api/items application/json; charset=utf-8 {}",
                "DELETE /api/items/7" }, seen);
        }
    }
}
