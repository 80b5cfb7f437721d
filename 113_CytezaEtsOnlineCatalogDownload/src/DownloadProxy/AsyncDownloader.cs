/*
 * Copies a web stream into an output stream asynchronously in 64 KiB chunks. Each completed read
 * writes its chunk, reports the running byte total and starts the next read, so only one read is
 * ever in flight. At end of stream, or on any exception, both streams are closed and the event is
 * set. Once it is set, Error holds the exception that ended the copy, or null if it succeeded.
 */
using System;
using System.IO;
using System.Threading;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class AsyncDownloader
    {
        private readonly ManualResetEvent _wait;
        private readonly Stream _webStream;
        private readonly Stream _outStream;
        private readonly Action<long> _progress;
        private readonly byte[] _bytes;
        /// <summary>
        /// Holds the running total of bytes written. Because the reads are chained one after
        /// another, it is never updated from two callbacks at once.
        /// </summary>
        private long _counter;

        public Exception Error { get; private set; }

        public AsyncDownloader(Stream webStream, Stream outStream, ManualResetEvent wait, Action<long> progress)
        {
            _bytes = new byte[65536];
            _webStream = webStream;
            _outStream = outStream;
            _wait = wait;
            _progress = progress;
        }

        public void Start()
        {
            try
            {
                _webStream.BeginRead(_bytes, 0, _bytes.Length,  ReadChunk, null);
            }
            catch (Exception)
            {
                // If the first BeginRead throws at once, the streams are closed and the event is
                // set before rethrowing, so no waiter is left blocked.
                EndIt();
                throw;
            }
        }

        private void ReadChunk(IAsyncResult ar)
        {
            try
            {
                var read = _webStream.EndRead(ar);
                // A read of zero bytes marks the end of the stream.
                if (read <= 0)
                {
                    EndIt();
                    return;
                }
                _counter += read;
                _outStream.Write(_bytes, 0, read);
                _progress(_counter);
                _webStream.BeginRead(_bytes, 0, _bytes.Length,  ReadChunk, null);
            }
            catch (Exception exception)
            {
                // An exception in a callback ends the copy the same way as end of stream and is
                // kept in Error for the waiting caller.
                Error = exception;
                EndIt();
            }
        }

        private void EndIt()
        {
            _outStream.Close();
            _webStream.Close();
            _wait.Set();
        }
    }
}
