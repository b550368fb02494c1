/*
 * Passes every stream operation to an inner stream and ties the lifetime of other disposables to
 * it. Items handed to Register are held by a LifetimeManager. When this stream is disposed, the
 * inner stream is disposed first and the registered items after it, newest first.
 */
using System;
using System.IO;

namespace ElneTia.NonPortable.Http
{
    /// <summary>
    /// Reads through to another stream and, when closed, also disposes what was registered with
    /// it (the response the stream came from).
    /// </summary>
    public class StreamWithLifetimeManager : Stream
    {
        private readonly Stream _inner;
        private readonly LifetimeManager _lifetimeManager = new LifetimeManager();

        public StreamWithLifetimeManager(Stream inner)
        {
            _inner = inner ?? throw new ArgumentNullException(nameof(inner));
        }

        public void Register(IDisposable item)
        {
            // Null items are skipped, and an item registered after this stream has been disposed
            // is disposed at once.
            _lifetimeManager.Register(item);
        }

        public override bool CanRead => _inner.CanRead;

        public override bool CanSeek => _inner.CanSeek;

        public override bool CanWrite => _inner.CanWrite;

        public override long Length => _inner.Length;

        public override long Position
        {
            get { return _inner.Position; }
            set { _inner.Position = value; }
        }

        public override void Flush()
        {
            _inner.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _inner.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _inner.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _inner.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _inner.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
                // Runs after the inner stream is closed, so a response is released only once the
                // stream reading from it is closed. A second call is ignored by the manager.
                _lifetimeManager.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
