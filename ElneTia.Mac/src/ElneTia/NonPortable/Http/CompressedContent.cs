/*
 * Compresses wrapped HTTP content as it is sent. The constructor copies the wrapped content's
 * headers and adds the Content-Encoding. Serialization copies the original body through a gzip or
 * deflate stream into the request stream.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ElneTia.NonPortable.Http
{
    /// <summary>
    /// Sends other content gzip- or deflate-compressed, with its headers and a Content-Encoding.
    /// </summary>
    public class CompressedContent : HttpContent
    {
        private readonly HttpContent _originalContent;
        private readonly string _encodingType;

        public CompressedContent(HttpContent content, string encodingType)
        {
            _originalContent = content ?? throw new ArgumentNullException(nameof(content));
            // Lowercased, so the check below and the Content-Encoding header accept the name in
            // any casing.
            _encodingType = (encodingType ?? throw new ArgumentNullException(nameof(encodingType))).ToLowerInvariant();
            if (_encodingType != "gzip" && _encodingType != "deflate")
            {
                throw new InvalidOperationException($"Encoding '{encodingType}' is not supported. Only gzip or deflate.");
            }

            foreach (var header in _originalContent.Headers)
            {
                Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            Headers.ContentEncoding.Add(_encodingType);
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            Stream compressed = _encodingType == "gzip"
                ? new GZipStream(stream, CompressionMode.Compress, true)
                : (Stream) new DeflateStream(stream, CompressionMode.Compress, true);
            // Disposing the compressor writes its final block; leaveOpen true keeps the request
            // stream itself open.
            using (compressed)
            {
                await _originalContent.CopyToAsync(compressed);
            }
        }

        protected override bool TryComputeLength(out long length)
        {
            // The compressed size is unknown until the body is written, so no Content-Length is
            // computed up front.
            length = -1;
            return false;
        }
    }
}
