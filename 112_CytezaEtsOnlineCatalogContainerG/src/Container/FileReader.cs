/*
 * Opens a file source as a stream and passes it to a callback, disposing the stream when the
 * callback returns. A relative source is read from disk relative to the current directory. An
 * absolute URI is dispatched by scheme to a local read or to a download over HTTP, HTTPS or FTP.
 * Any other source is rejected with a FileNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public class FileReader : IFileReader
    {
        private readonly IProgress _progress;

        /// <summary>
        /// Keyed by URI scheme; a scheme not listed here makes OpenReadStream reject the source.
        /// </summary>
        private readonly Dictionary<string, Action<Uri, string, Action<string>, Action<Stream>>> _handler = new Dictionary
            <string, Action<Uri, string, Action<string>, Action<Stream>>>
        {
            {Uri.UriSchemeFile, OpenRead},
            {Uri.UriSchemeHttp, Download},
            {Uri.UriSchemeHttps, Download},
            {Uri.UriSchemeFtp, Download}
        };

        public FileReader(IProgress progress)
        {
            _progress = progress;
        }

        private static void OpenRead(Uri uri, string x, Action<string> report, Action<Stream> onStream)
        {
            using (var fileStream = File.OpenRead(uri.LocalPath))
            {
                onStream(fileStream);
            }
        }

        private static void Download(Uri uri, string contentType, Action<string> report, Action<Stream> onStream)
        {
            try
            {
                report(String.Format("Downloading file from '{0}'", uri));

                var downloadRequest = WebRequest.Create(uri);
                using (var response = downloadRequest.GetResponse())
                {
                    // The content type is checked only when the file type expects one and the
                    // server sent the header; the comparison ignores case, so Image/JPEG matches
                    // image/jpeg.
                    if (contentType != null && response.Headers.AllKeys.Contains("Content-Type") && !String.Equals(response.ContentType, contentType, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidDataException(String.Format("Remote file \"{0}\" has invalid content-type. Expected '{1}', but was '{2}'", uri, contentType, response.ContentType));
                    }

                    using (var responseStream = response.GetResponseStream())
                    {
                        onStream(responseStream);
                    }
                }
            }
            catch (Exception exception)
            {
                // Every failure, including a content-type mismatch, is rewrapped as a plain
                // Exception whose message names the URI and the original message; the original
                // exception type is not kept.
                throw new Exception(string.Format("Getting remote file \"{0}\" failed ({1}).", uri, exception.Message));
            }
        }

        private Stream GetRelativeFile(Uri uri)
        {
            try
            {
                // OriginalString is resolved against the current directory, which Generator sets
                // to the input file's folder while that file is processed.
                return new FileInfo(uri.OriginalString).OpenRead();
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Getting local file \"{0}\" failed ({1}).", uri, exception.Message));
            }
        }

        public void OpenReadStream(string fileSource, FileType fileType, Action<Stream> onStream)
        {
            Uri uri;
            if (!Uri.TryCreate(fileSource, UriKind.RelativeOrAbsolute, out uri))
            {
                ThrowInvalidSource(fileSource);
            }

            // For example, pictures\a.jpg stays relative and is read from disk, while an http URI
            // goes to Download.
            if (!uri.IsAbsoluteUri)
            {
                using (var stream = GetRelativeFile(uri))
                {
                    onStream(stream);
                }
            }
            else
            {
                Action<Uri, string, Action<string>, Action<Stream>> action;
                if (!_handler.TryGetValue(uri.Scheme, out action))
                {
                    ThrowInvalidSource(fileSource);
                }

                // The expected content type comes from the file type, and download progress
                // messages go to the shared progress sink.
                action(uri, fileType.ToContentType(), message => _progress.NextStep(message), onStream);
            }
        }

        private static void ThrowInvalidSource(string fileSource)
        {
            throw new FileNotFoundException(String.Format("'{0}' is nor a valid or supported source format.", fileSource), fileSource);
        }
    }
}
