using System.Net;

namespace ElneTia.NonPortable.Http
{
    /// <summary>
    /// The status of a GET and, for 200, its body.
    /// </summary>
    public class HttpContentResult<T>
    {
        public HttpStatusCode StatusCode { get; set; }

        public T Content { get; set; }
    }
}
