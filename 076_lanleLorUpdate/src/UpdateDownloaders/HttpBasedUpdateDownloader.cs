/*
 * Downloads the pieces an updater needs: a parsed release description, the update archive saved to
 * disk and opened as a ZipFile, and the archive's checksum as text. Each call creates and disposes
 * its own WebClient, bypasses the HTTP cache and uses the proxy passed in, if any. Archive
 * progress from the WebClient is turned into whole percentages and re-raised through
 * DownloadProgressChanged, with a final 100 once the download task succeeds.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Threading.Tasks;
using Ionic.Zip;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Utils;

namespace lanleLor.Update.UpdateDownloaders
{
    public sealed class HttpBasedUpdateDownloader : IUpdateDownloader
    {
        private const int Timeout = 10000;
        private static readonly Logger Log = Logger.GetLogger();

        /// <summary>
        /// Signature for building a downloader bound to a given update configuration.
        /// </summary>
        public delegate HttpBasedUpdateDownloader Factory(IUpdateConfiguration configuration);

        /// <summary>
        /// Supplies every location used here: the description path, the archive and checksum
        /// locations, the base source address and the updater directory.
        /// </summary>
        private readonly IUpdateConfiguration _configuration;

        public HttpBasedUpdateDownloader(IUpdateConfiguration configuration)
        {
            _configuration = configuration;
        }

        public event EventHandler<int> DownloadProgressChanged;

        /// <summary>
        /// Uses the configured description path as the address for the overload below.
        /// </summary>
        public async Task<IUpdateDescription> GetUpdateDescriptionAsync(IWebProxy webProxy = null)
        {
            return await GetUpdateDescriptionAsync(_configuration.UpdateDescriptionAbsolutePath, webProxy);
        }

        public async Task<IUpdateDescription> GetUpdateDescriptionAsync(string uri, IWebProxy webProxy = null)
        {
            using (var webClient = new WebClientWithTimeout(Timeout))
            {
                // Bypassing the cache makes every call fetch the current description rather than a
                // stored copy.
                webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                // The user's default credentials are set only when no proxy is passed in.
                if (webProxy != null)
                {
                    webClient.Proxy = webProxy;
                }
                else
                {
                    webClient.Credentials = CredentialCache.DefaultCredentials;
                }
                // The parser reads the stream before the using blocks end, so it sees an open
                // response stream.
                using (var stream = await webClient.OpenReadTaskAsync(uri))
                {
                    Log.LogInfo("Loading update description from: {0}", uri);
                    return UpdateDescriptionParser.ParseUpdateDescription(stream);
                }
            }
        }

        public Task<ZipFile> DownloadZipUpdateFileAsync(IWebProxy webProxy = null)
        {
            var from = _configuration.ZipLocation;
            // The sync and async downloads both write to this same fixed file name in the updater
            // directory.
            var to = Path.Combine(_configuration.UpdaterDirectoryAbsolutePath, "lanleLor.zip");

            // The download writes into this directory, so it is created first when it is missing.
            if (!Directory.Exists(_configuration.UpdaterDirectoryAbsolutePath))
            {
                Directory.CreateDirectory(_configuration.UpdaterDirectoryAbsolutePath);
            }

            // BaseAddress lets a relative ZipLocation resolve against SourceLocation.
            using (var webClient = new WebClient {
                BaseAddress = _configuration.SourceLocation,
                CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore)
            })
            {
                if (webProxy != null)
                {
                    webClient.Proxy = webProxy;
                }

                webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                webClient.DownloadProgressChanged += WebClientDownloadProgressChanged;
                
                // The returned task produces a ZipFile opened from the saved path once the
                // download task has succeeded, and carries its failure otherwise.
                var downloadTask = webClient.DownloadFileTaskAsync(from, to).ContinueWith(t =>
                {
                    t.GetAwaiter().GetResult();
                    return new ZipFile(to);
                });
                // This continuation runs separately from the returned task: it unhooks the
                // progress handler and, on success, logs the download and reports 100.
                downloadTask.ContinueWith(t =>
                {
                    webClient.DownloadProgressChanged -= WebClientDownloadProgressChanged;
                    if (t.IsFaulted || t.IsCanceled)
                    {
                        return;
                    }
                    Log.LogInfo($"{from} file has been downloaded to {to}");
                    DownloadProgressChanged?.Invoke(this, 100);
                });
                return downloadTask;
            }
        }

        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The ratio is scaled to a whole percent, e.g. 512 of 2048 bytes gives 0.25, then 25.
            var progress = (int)(100.0f * (1.0f * e.BytesReceived / e.TotalBytesToReceive));
            DownloadProgressChanged?.Invoke(this, progress);
        }

        /// <summary>
        /// Blocking counterpart of the async download; it raises no progress events and opens the
        /// archive only after DownloadFile returns.
        /// </summary>
        public ZipFile DownloadZipUpdateFile(IWebProxy webProxy = null)
        {
            var from = _configuration.ZipLocation;
            var to = Path.Combine(_configuration.UpdaterDirectoryAbsolutePath, "lanleLor.zip");

            if (!Directory.Exists(_configuration.UpdaterDirectoryAbsolutePath))
            {
                Directory.CreateDirectory(_configuration.UpdaterDirectoryAbsolutePath);
            }

            using (var webClient = new WebClient {
                BaseAddress = _configuration.SourceLocation,
                CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore)
            })
            {
                if (webProxy != null)
                {
                    webClient.Proxy = webProxy;
                }

                webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                webClient.DownloadFile(from, to);
                Log.LogInfo($"{from} file has been downloaded to {to}");
            }
            return new ZipFile(to);
        }

        /// <summary>
        /// Resolves ChecksumLocation against SourceLocation and returns the response body as it was
        /// received.
        /// </summary>
        public async Task<string> GetZipChecksumAsync(IWebProxy webProxy = null)
        {
            var target = _configuration.ChecksumLocation;
            using (var webClient = new WebClient {
                BaseAddress = _configuration.SourceLocation,
                CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore)
            })
            {
                if (webProxy != null)
                {
                    webClient.Proxy = webProxy;
                }

                webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                var checksum = await webClient.DownloadStringTaskAsync(target);
                Log.LogInfo("Checksum downloaded " + checksum, target);
                return checksum;
            }
        }
    }
}
