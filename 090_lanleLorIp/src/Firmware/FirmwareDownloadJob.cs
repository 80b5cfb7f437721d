/*
 * Downloads a remote resource into a destination file on a worker task, retrying after failures
 * until the expected byte count has been written. StartDownloadFileAsync deletes any existing file
 * and then creates a new one. Each attempt opens the resource through a CustomWebClient given the
 * bytes already written, copies it in 1 MiB reads, and raises ProgressUpdated after each read. An
 * attempt that adds no bytes ends the download with an exception. Cancel sets a flag that is
 * checked after each read and before each attempt, and a canceled download's file is deleted.
 */
using System;
using System.IO;
using System.Net.Cache;
using System.Threading.Tasks;
using lanleLor.Base.Logger;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareDownloadJob
    {
        /// <summary>
        /// The expected total size in bytes, which ends the retry loop and is the divisor for the
        /// percentage; with 0 no attempt is made and an empty file is left.
        /// </summary>
        private readonly long _fileSize;

        private readonly Uri _resourceToDownload;

        public event EventHandler<FirmwareDownloadProgressEventArgs> ProgressUpdated;

        public bool IsCanceled { get; private set; }

        public FirmwareDownloadJob(string fileName, Uri resourceToDownload, string destination, long fileSize)
        {
            _resourceToDownload = resourceToDownload;
            FileName = fileName;
            Destination = destination;
            _fileSize = fileSize;
        }

        public string Destination { get; }

        public string FileName { get; }

        public async Task StartDownloadFileAsync()
        {
            await Task.Factory.StartNew(() =>
            {
                RequestCachePolicy policy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                FileStream outStream = null;
                try
                {
                    // Any Cancel call made before this point is cleared, so only a cancel made
                    // during the download takes effect.
                    IsCanceled = false;
                    if (File.Exists(Destination))
                    {
                        File.Delete(Destination);
                    }

                    outStream = File.Create(Destination);
                                    
                    long totalBytesDownloaded = 0;
                    // The read buffer is 1,048,576 bytes, so progress is reported at most once per
                    // megabyte read.
                    byte[] buffer = new Byte[1048576];

                    // keep reopening the resource from the current offset until the expected size has been received or an attempt makes no progress
                    while (totalBytesDownloaded < _fileSize && !IsCanceled)
                    {
                        // The offset at the start of this attempt, compared afterwards to tell
                        // whether the attempt made any progress.
                        long attemptStart = totalBytesDownloaded;
                        try
                        {
                            using (CustomWebClient client = new CustomWebClient(totalBytesDownloaded) { CachePolicy = policy })
                            {
                                using (Stream readStream = client.OpenRead(_resourceToDownload))
                                {
                                    int totalBytesRead;
                            
                                    while ((totalBytesRead = readStream.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        outStream.Write(buffer, 0, totalBytesRead);
                                        totalBytesDownloaded += totalBytesRead;

                                        ProgressUpdated?.Invoke(this, 
                                            new FirmwareDownloadProgressEventArgs(
                                                CalculateDownloadProgress((int)totalBytesDownloaded, (int)_fileSize), 
                                                totalBytesDownloaded, 
                                                _fileSize));

                                        if (IsCanceled)
                                        {
                                            // Returning here still runs the finally block, which
                                            // deletes the partial file because IsCanceled is set.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.GetLogger().LogWarning(string.Format("Error when downloading {0}, downloaded: {1}/{2}. Trying to continue...",
                                FileName, totalBytesDownloaded, _fileSize));
                            Logger.GetLogger().LogError(e, "Error when downloading " + FileName + ". Details: " + e.Message);
                            // A failed attempt is retried only if it wrote something. For example,
                            // an error after 300 new bytes leads to a retry from 300, while an
                            // error with no new bytes is rethrown.
                            if (totalBytesDownloaded == attemptStart)
                            {
                                throw;
                            }
                        }

                        // A stream that ends cleanly without delivering bytes would otherwise loop
                        // forever, so it becomes an IOException.
                        if (totalBytesDownloaded == attemptStart && !IsCanceled)
                        {
                            throw new IOException(string.Format("Download of {0} stopped at {1}/{2}.",
                                FileName, totalBytesDownloaded, _fileSize));
                        }
                    }                    
                }
                finally
                {
                    if (outStream != null)
                    {
                        outStream.Flush();
                    }

                    outStream?.Dispose();

                    if (outStream != null)
                    {
                        outStream.Close();
                    }

                    // A partial file is removed only on cancellation; when the download fails with
                    // an exception, the bytes written so far remain on disk.
                    if (IsCanceled && File.Exists(Destination))
                    {
                        File.Delete(Destination);
                    }
                }
            });
        }

        public void Cancel()
        {
            IsCanceled = true;
        }

        private static int CalculateDownloadProgress(int totalBytesDownloaded, int totalSize)
        {
            // The percentage is truncated. For example, 524,288 of 2,097,152 bytes gives 25.
            return (int)(100.0 * totalBytesDownloaded / totalSize);
        }
    }
}
