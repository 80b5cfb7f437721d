/*
 * Wraps three asynchronous downloads in blocking calls. Each call creates a new unsignaled event,
 * starts the download with a progress callback that always continues, and waits up to the timeout.
 * The result is true only if the event was set in time. Exceptions reported through the error
 * callback are discarded, so true means the download finished but not that it succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;


namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public static class SyncDownloadHelper
    {
        public static bool DownloadProducts(
            Downloader downloader,
            IEnumerable<string> catalogItemIds,
            IEnumerable<string> languages,
            FileInfo outFile,
            TimeSpan timeout)
        {
            var downloadDone = new ManualResetEvent(false);

            downloader.DownloadProductAsync(
                catalogItemIds,
                languages,
                outFile,
                progressInfo => true,
                exception => { },
                downloadDone);

            // With a timeout of TimeSpan.FromMinutes(2), this returns false after two minutes if
            // the event has not been set.
            var signaled = downloadDone.WaitOne(timeout);
            if (signaled)
            {
                downloadDone.Dispose();
            }
            return signaled;
        }

        public static bool DownloadCatalogInfoTechnicalInfo(
            Downloader downloader,
            ushort manufacturerId,
            string catalogItemId,
            string language,
            FileInfo outFile,
            TimeSpan timeout)
        {
            var downloadDone = new ManualResetEvent(false);

            // This call has no error callback, so only the event reports completion.
            downloader.DownloadCatalogInfoTechnicalInfo(
                manufacturerId,
                catalogItemId,
                language,
                outFile,
                progressInfo => true,
                downloadDone);

            var signaled = downloadDone.WaitOne(timeout);
            if (signaled)
            {
                downloadDone.Dispose();
            }
            return signaled;
        }

        public static bool DownloadCatalogInfoExtraInfo(
            Downloader downloader,
            ushort manufacturerId,
            string catalogItemId,
            FileInfo outFile,
            TimeSpan timeout)
        {
            var downloadDone = new ManualResetEvent(false);

            // Like the technical-info wrapper, this passes a new event and an always-continue
            // progress callback.
            downloader.DownloadCatalogInfoExtraInfo(
                manufacturerId,
                catalogItemId,
                outFile,
                progressInfo => true,
                downloadDone);

            var signaled = downloadDone.WaitOne(timeout);
            if (signaled)
            {
                downloadDone.Dispose();
            }
            return signaled;
        }
    }
}
