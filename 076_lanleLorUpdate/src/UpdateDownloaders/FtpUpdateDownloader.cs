/*
 * Downloads update artefacts over FTP from a folder chosen by the current branding: an update
 * description that UpdateDescriptionParser turns into an IUpdateDescription, the update zip, and
 * its checksum text. Every download goes through GetStreamWithFileAsync, which opens a passive,
 * binary FTP retrieval with an optional proxy. The zip is streamed in chunks into the updater
 * directory while DownloadProgressChanged reports percentages, then reopened as a ZipFile.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Ionic.Zip;
using lanleLor.Base.Interfaces;

namespace lanleLor.Update.UpdateDownloaders
{
    /// <summary>
    /// Download strategy to update lanleLor from an FTP server.
    /// </summary>
    public class FtpUpdateDownloader : IUpdateDownloader
    {
        /// <summary>
        /// Fixed byte estimate of the zip size, used only to scale progress percentages because the
        /// real length is not queried.
        /// </summary>
        private const int ZipFileApproxSize = 28311552; // http://en.wikipedia.org/wiki/Binary_prefix --- non SI version used for byte counting nowadays
  
        private readonly IUpdateConfiguration _updateConfiguration;
        private readonly IBranding _branding;

        public FtpUpdateDownloader(IUpdateConfiguration configuration, IBranding branding)
        {
            _updateConfiguration = configuration;
            _branding = branding;
        }

        public event EventHandler<int> DownloadProgressChanged;

        /// <summary>
        /// Tryies to read UpdateDescription from the FTP server. If it fails, an exception is thrown.
        /// </summary>
        /// <returns>UpdateDescription with information about current version</returns>
        public async Task<IUpdateDescription> GetUpdateDescriptionAsync(IWebProxy webProxy = null)
        {
            using (var stream = await GetStreamWithFileAsync(GetUpdatePath(), "UpdateDescription.xml", webProxy))
            {
                return UpdateDescriptionParser.ParseUpdateDescription(stream);
            }
        }

        /// <summary>
        /// Same parsing as the overload above, but against a base uri supplied by the caller
        /// instead of the branding path.
        /// </summary>
        public async Task<IUpdateDescription> GetUpdateDescriptionAsync(string uri, IWebProxy webProxy = null)
        {
            using (var stream = await GetStreamWithFileAsync(uri, "UpdateDescription.xml", webProxy))
            {
                return UpdateDescriptionParser.ParseUpdateDescription(stream);
            }
        }
        public async Task<ZipFile> DownloadZipUpdateFileAsync(IWebProxy webProxy = null)
        {
            var destination = Path.Combine(_updateConfiguration.UpdaterDirectoryAbsolutePath, "lanleLor.zip");
            var buffer = new byte[1048576];
            // An earlier archive at the destination is removed before the new download is written.
            if (File.Exists(destination))
            {
                File.Delete(destination);
            }

            var numberOfTotalBytesRead = 0;
            // The updater directory must exist before File.Create can open the destination.
            if (!Directory.Exists(_updateConfiguration.UpdaterDirectoryAbsolutePath))
            {
                Directory.CreateDirectory(_updateConfiguration.UpdaterDirectoryAbsolutePath);
            }
            using (var zipFileStream = await GetStreamWithFileAsync(GetUpdatePath(), "lanleLor.zip", webProxy))
            using (var destinationFile = File.Create(destination))
            {
                int numberOfBytesRead;
                while ((numberOfBytesRead = await zipFileStream.ReadAsync(buffer, 0, 1048576)) > 0)
                {
                    await destinationFile.WriteAsync(buffer, 0, numberOfBytesRead);
                    numberOfTotalBytesRead += numberOfBytesRead;

                    // The multiply runs in floating point before the cast, so reading half of
                    // ZipFileApproxSize reports 50. The estimate is fixed, so the value follows
                    // bytes read, not the real file length.
                    DownloadProgressChanged?.Invoke(this, (int)(100.0f * numberOfTotalBytesRead / ZipFileApproxSize));
                }
            }
            // A final 100 is sent once the stream ends, whatever the estimate produced.
            DownloadProgressChanged?.Invoke(this, 100);

            // Both streams are closed by their using blocks here, so the saved file can be
            // reopened as an archive.
            return new ZipFile(destination);
        }

        public async Task<string> GetZipChecksumAsync(IWebProxy webProxy = null)
        {
            var stream = await GetStreamWithFileAsync(GetUpdatePath(), "lanleLor.md5", webProxy);
            // Disposing the reader also closes the FTP response stream.
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }


        private string GetUpdatePath()
        {
           return string.Format("ftp://203.0.113.28/lanlelor/{0}", _branding.CurrentBranding);
        }

        private async Task<Stream> GetStreamWithFileAsync(string uri, string fileName, IWebProxy webProxy)
        {
            // The file name is appended to the base uri with a slash, so the uri must not end in
            // one.
            var request = (FtpWebRequest)WebRequest.Create(uri + "/" + fileName);
            if (webProxy!=null)
            {
                request.Proxy = webProxy;
            }
            request.Method = "RETR";
            request.Credentials = new NetworkCredential();
            request.KeepAlive = false;
            request.UseBinary = true;
            request.UsePassive = true;
            // Timeout is in milliseconds and applies to getting the response.
            request.Timeout = 3000;
            
            var response = (FtpWebResponse)(await request.GetResponseAsync());
            // The caller owns the returned stream and closes it.
            return response.GetResponseStream();
        }
    }
}
