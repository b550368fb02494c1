/*
 * Request content whose body is written by a delegate the caller supplies, run when the HTTP stack
 * serializes the content. The given media type becomes the Content-Type.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ElneTia.NonPortable.Http
{
    /// <summary>
    /// Request content written by a delegate straight onto the request stream when it is sent.
    /// </summary>
    public class PushStreamContent : HttpContent
    {
        private readonly Action<Stream, HttpContent, TransportContext> _onStreamAvailable;

        public PushStreamContent(Action<Stream, HttpContent, TransportContext> onStreamAvailable, string mediaType)
        {
            _onStreamAvailable = onStreamAvailable ?? throw new ArgumentNullException(nameof(onStreamAvailable));
            Headers.ContentType = new MediaTypeHeaderValue(mediaType);
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            // The delegate runs synchronously and the returned task is already complete, so all
            // writing has to finish before the delegate returns.
            _onStreamAvailable(stream, this, context);
            return Task.CompletedTask;
        }

        protected override bool TryComputeLength(out long length)
        {
            // The length is unknown ahead of time, so none is reported and no Content-Length is
            // set.
            length = -1;
            return false;
        }
    }
}
