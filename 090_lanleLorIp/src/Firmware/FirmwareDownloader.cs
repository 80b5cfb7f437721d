/*
 * Provides a WebClient that asks the server to send from a given byte offset onward, so a download
 * can resume, and the data carried by download-progress reports.
 */
using System;
using System.Net;

namespace lanleLor.Ip.Firmware
{
    internal class CustomWebClient : WebClient
    {
        private readonly long _startOffset;
        internal  CustomWebClient(long offset)
        {
            _startOffset = offset;
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            var webRequest = (HttpWebRequest)base.GetWebRequest(address);
            // AddRange with one value requests bytes from the offset to the end of the resource;
            // the cast means only HTTP addresses are handled.
            webRequest.AddRange(_startOffset);
            return webRequest;
        }
    }

    public class FirmwareDownloadProgressEventArgs
    {
        public int Progress { get; private set; }
        public long BytesDownloaded { get; private set; }
        public long TotalBytes { get; private set; }

        public FirmwareDownloadProgressEventArgs(int progress, long bytesDownloaded, long totalBytes)
        {
            Progress = progress;
            BytesDownloaded = bytesDownloaded;
            TotalBytes = totalBytes;
        }
    }
}
