/*
 * Holds the single stored account row and the sign-in calls that fill it. Login and RefreshToken
 * both post a form to the token step through RequestTokens, which hands the answer to Persist
 * under the fixed key Account.SignedInId. The static SignedIn reads that row under DatabaseLock.
 * The other repositories use it to get an access token, and it throws AuthorizationException
 * before any request is built when no usable row is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using DravaLio.DataAccess.Entities;
using Galnolio.DataAccess;
using IO.Swagger.Api;
using SQLite;

namespace DravaLio.DataAccess
{
    public interface IAccountRepository
    {
        bool IsUserLoggedIn();
        Task Login(string code);
        Task RefreshToken();
        void Clean();
        Task UnregisterDevice(string deviceId);
    }

    /// <summary>
    /// Keeps the signed-in account's tokens; every other repository takes its bearer token from here.
    /// </summary>
    public class AccountRepository : BaseDbRepository<Account>, IAccountRepository
    {
        public AccountRepository(SQLiteConnection connection) : base(connection) { }

        /// <summary>
        /// The stored account, or AuthorizationException when nobody is signed in.
        /// </summary>
        internal static Account SignedIn(SQLiteConnection connection) {
            Account account;
            lock (DatabaseLock) {
                account = connection.Table<Account>().FirstOrDefault();
            }
            // Both a missing row and an empty refresh token count as signed out. The row is
            // returned even when ExpiresOn has already passed.
            if (account == null || string.IsNullOrEmpty(account.RefreshToken)) {
                throw new AuthorizationException(HttpStatusCode.Unauthorized, new StringContent("No signed-in account."));
            }
            return account;
        }

        public bool IsUserLoggedIn() {
            lock (DatabaseLock) {
                return Connection.Table<Account>().Any(a => a.RefreshToken != null);
            }
        }

        public Task Login(string code) {
            // A null code is posted as an empty value, so the form still carries its code field.
            return RequestTokens(new Dictionary<string, string> { { "grant_type", "authorization_code" }, { "code", code ?? string.Empty } });
        }

        /// <summary>
        /// A refused refresh token gives ApiException 400.
        /// </summary>
        public Task RefreshToken() {
            var account = SignedIn(Connection);
            return RequestTokens(new Dictionary<string, string> { { "grant_type", "refresh_token" }, { "refresh_token", account.RefreshToken } });
        }

        public void Clean() {
            Cleanup();
        }

        public Task UnregisterDevice(string deviceId) {
            return new AccountApi(SignedIn(Connection).AccessToken).DevicesDeleteAsync(deviceId);
        }

        private async Task RequestTokens(Dictionary<string, string> form) {
            // AccountApi is built without an access token here, so the token request goes out with
            // no bearer header.
            var token = await new AccountApi().TokenPostAsync(form).ConfigureAwait(false);
            // ExpiresOn is made absolute in UTC from the relative lifetime, so expires_in 3600
            // gives the current UTC time plus one hour.
            Persist(new Account {
                Id = Account.SignedInId,
                AccessToken = token.AccessToken,
                RefreshToken = token.RefreshToken,
                ExpiresOn = DateTime.UtcNow.AddSeconds(token.ExpiresIn)
            });
        }
    }
}
