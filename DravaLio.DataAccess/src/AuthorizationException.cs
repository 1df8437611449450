using System;
using System.Net;
using System.Net.Http;

namespace DravaLio.DataAccess
{
    /// <summary>
    /// Thrown when the sign-in state is gone, so the user has to sign in again.
    /// </summary>
    public class AuthorizationException : Exception
    {
        public AuthorizationException(HttpStatusCode statusCode, HttpContent content) : base("The sign-in state is gone.") {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; private set; }
        public HttpContent Content { get; private set; }
    }
}
