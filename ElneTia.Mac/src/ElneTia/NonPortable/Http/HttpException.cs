using System;
using System.Net;

namespace ElneTia.NonPortable.Http
{
    /// <summary>
    /// An API call that came back with a failure status.
    /// </summary>
    public class HttpException : Exception
    {
        public HttpException(HttpStatusCode statusCode, string reasonPhrase)
            : base($"{(int) statusCode} {reasonPhrase}")
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
