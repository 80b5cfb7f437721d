/*
 * Turns catalog operations into server-relative URLs and hands each one to an IWebClientProxy. The
 * calls fall into three kinds: plain file downloads, boolean queries, and POSTs whose body is a
 * request object serialized to JSON with DataContractJsonSerializer. Two responses are parsed
 * here: catalog info as JSON and the manufacturer list as XML. The second constructor lets a
 * different proxy be supplied.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using System.Xml;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class Downloader
    {
        private readonly Uri _serverUrl;
        private readonly IWebClientProxy _webClient;

        public Downloader(Uri serverUrl)
            : this(serverUrl, new WebClientProxy())
        {
        }

        public Downloader(Uri serverUrl, IWebClientProxy webClientProxy)
        {
            _serverUrl = serverUrl;
            _webClient = webClientProxy;
        }

        public void DownloadIndexByMarket(ushort manufacturerId, string marketId, FileInfo downloadIndexFilePath)
        {
            // The market comes before the manufacturer, which is written in decimal: market "DE"
            // and id 131 give "Download/IndexForMarket/DE/131".
            Download(string.Format("Download/IndexForMarket/{0}/{1}", marketId, manufacturerId), downloadIndexFilePath);
        }

        public void DownloadIndex(ushort manufacturerId, FileInfo downloadIndexFilePath)
        {
            Download(string.Format("Download/Index/{0}", manufacturerId), downloadIndexFilePath);
        }


        public void DownloadMarketFile(FileInfo downloadMarketFilePath)
        {
            Download("Download/MarketFile", downloadMarketFilePath);
        }


        private static void Rethrow(Exception exception)
        {
            throw exception;
        }

        public bool HasNewerIndexFile(ushort manufacturerId, ulong currentVersion)
        {
            // Manufacturer 131 and version 5 give "Download/HasNewerIndexFile/131/5".
            return DownloadBool(string.Format("Download/HasNewerIndexFile/{0}/{1}", manufacturerId, currentVersion));
        }

        public bool HasNewerMarketFile(ushort manufacturerId, ulong currentVersion)
        {
            return DownloadBool(string.Format("Download/HasNewerMarketFile/{0}", currentVersion));
        }

        public void DownloadProduct(
            System.Collections.Generic.IEnumerable<string> catalogItemIds,
            System.Collections.Generic.IEnumerable<string> languageIds,
            FileInfo downloadProductFilePath,
            Predicate<long> predicateContinueBasedOnContentLength = null,
            Action<long> progress = null)
        {
            // Null delegates are replaced: the predicate accepts any length and progress does
            // nothing, so the proxy always receives non-null callbacks.
            predicateContinueBasedOnContentLength = predicateContinueBasedOnContentLength ?? (always => true);
            progress = progress ?? ((c) => { });
            var relativeUri = new Uri(_serverUrl, "Download/DownloadProduct");
            var request = new DownloadProductRequest
                              {CatalogIds = catalogItemIds.ToArray(), LanguageIds = languageIds.ToArray()};
            var serializer = new DataContractJsonSerializer(typeof(DownloadProductRequest));
            using (var downloadDataStream = new MemoryStream())
            {
                serializer.WriteObject(downloadDataStream, request);
                // The stream must be rewound after writing; otherwise ReadToEnd would start at the
                // end and return an empty body.
                downloadDataStream.Position = 0;
                using (var reader = new StreamReader(downloadDataStream))
                {
                    // The serialized JSON text is sent as the POST body, and both callbacks are
                    // passed through unchanged.
                    _webClient.DownloadFileWithPost(relativeUri.AbsoluteUri, downloadProductFilePath.FullName, reader.ReadToEnd(), predicateContinueBasedOnContentLength, progress);
                }
            }
        }

        public void DownloadProductAsync(
            System.Collections.Generic.IEnumerable<string> catalogItemIds,
            System.Collections.Generic.IEnumerable<string> languageIds,
            FileInfo downloadProductFilePath,
            Func<ProgressInfo, bool> progress,
            Action<Exception> onError,
            System.Threading.ManualResetEvent waitForCompleteEvent)
        {
            var relativeUri = new Uri(_serverUrl, "Download/DownloadProduct");
            var request = new DownloadProductRequest
                              {CatalogIds = catalogItemIds.ToArray(), LanguageIds = languageIds.ToArray()};

            using (var downloadDataStream = new MemoryStream())
            {
                // Serialize leaves the stream rewound to position 0, which DownloadAsync relies on
                // to read the whole body.
                Serialize(request, downloadDataStream);
                // DownloadAsync reads the body into a string before starting, so the asynchronous
                // work does not depend on this stream, which is disposed on return.
                DownloadAsync(relativeUri, downloadDataStream, downloadProductFilePath, progress, onError, waitForCompleteEvent);
            }
        }


        public bool DownloadExportAsync(
            string marketId,
            System.Collections.Generic.IEnumerable<ushort> manufacturerIds,
            FileInfo downloadFilePath,
            Func<ProgressInfo, bool> progress,
            Action<Exception> onError,
            System.Threading.ManualResetEvent waitForCompleteEvent)
        {
            var relativeUri = new Uri(_serverUrl, "Download/DownloadExport");
            var request = new DownloadExportRequest
                              {MarketId = marketId, ManufacturerIds = manufacturerIds};

            // Captured by the wrapper below. Any progress call that returns false sets it for
            // good, because |= never clears it.
            var wasCancelled = false;
            Func<ProgressInfo, bool> func = info =>
                                                {
                                                    var keepGoing = progress(info);
                                                    wasCancelled |= !keepGoing;
                                                    return keepGoing;
                                                };
            using (var downloadDataStream = new MemoryStream())
            {
                Serialize(request, downloadDataStream);
                DownloadAsync(relativeUri, downloadDataStream, downloadFilePath, func, onError, waitForCompleteEvent);
                // Read as soon as DownloadAsync returns, so only progress calls made by that point
                // can make this method return false.
                return !wasCancelled;
            }
        }

        private void Serialize(object request, Stream stream)
        {
            // The serializer is built from the runtime type, so any data-contract request type can
            // be passed in.
            var serializer = new DataContractJsonSerializer(request.GetType());
            serializer.WriteObject(stream, request);
            stream.Position = 0;
        }

        private void DownloadAsync(
             Uri uri,
             Stream requestStream,
            FileInfo filePath,
            Func<ProgressInfo, bool> progress,
            Action<Exception> onError,
            System.Threading.ManualResetEvent waitForCompleteEvent)
        {
            // Disposing the reader also closes requestStream; the caller's later dispose of that
            // stream then has no further effect.
            using (var reader = new StreamReader(requestStream))
            {
                _webClient.DownloadFileWithPostAsync(uri.AbsoluteUri,
                                                     filePath.FullName,
                                                     reader.ReadToEnd(),
                                                     progress,
                                                     onError,
                                                     waitForCompleteEvent);
            }
        }

        public CatalogInfoResponse DownloadCatalogInfo(ushort manufacturerId, string catalogItemId)
        {
            var downloadPath = new Uri(_serverUrl,
                                       string.Format("Download/Manufacturers/{0}/CatalogInfos/{1}",
                                                     manufacturerId,
                                                     catalogItemId));
            // The whole response is read as one string before it is deserialized.
            var json = _webClient.DownloadString(downloadPath);
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<CatalogInfoResponse>(json);
        }

        private bool DownloadBool(string relativeUri)
        {
            var uri = new Uri(_serverUrl, relativeUri);
            return _webClient.DownloadBool(uri);
        }

        private void Download(string relativePath, FileInfo filePath)
        {
            var uri = new Uri(_serverUrl, relativePath);
            _webClient.DownloadFile(uri.AbsoluteUri, filePath.FullName);
        }

        public void DownloadCatalogInfoTechnicalInfo(
            ushort manufacurerId,
            string catalogItemId,
            string language,
            FileInfo filePath,
            Func<ProgressInfo, bool> progress,
            System.Threading.ManualResetEvent waitForCompletion)
        {
            // Manufacturer 131, item "X1" and language "en-US" give
            // "Download/Manufacturers/131/CatalogInfos/X1/Languages/en-US/TechnicalDocumentation".
            var url = DownloadCatalogInfoUrl(manufacurerId, catalogItemId, language, "TechnicalDocumentation");
            // No error callback is given; the caller learns of completion only through
            // waitForCompletion.
            _webClient.DownloadFile(new Uri(_serverUrl, url).AbsoluteUri, filePath.FullName, progress, null, waitForCompletion);
        }

        private static string DownloadCatalogInfoUrl(ushort manufacurerId, string catalogItemId, string language, string kind)
        {
            var relativeUri =
                string.Format("Download/Manufacturers/{0}/CatalogInfos/{1}/Languages/{2}/{3}",
                              manufacurerId, catalogItemId, language, kind);
            return relativeUri;
        }

        public void DownloadCatalogInfoExtraInfo(
            ushort manufacurerId, 
            string catalogItemId,
            FileInfo filePath,
            Func<ProgressInfo, bool> progress,
            System.Threading.ManualResetEvent waitForCompletion)
        {
            // Unlike the technical documentation, this path has no language segment.
            var url = string.Format("Download/Manufacturers/{0}/CatalogInfos/{1}/{2}",
                                 manufacurerId, catalogItemId, "ExtraDocumentation");
            _webClient.DownloadFile(new Uri(_serverUrl, url).AbsoluteUri, filePath.FullName, progress, null, waitForCompletion);
        }

        public void DownloadCatalogInfoPicture(ushort manufacurerId, string catalogItemId, FileInfo filePath)
        {
            string url = string.Format("Download/Manufacturers/{0}/CatalogInfos/{1}/Picture",
                         manufacurerId, catalogItemId);
            _webClient.DownloadFile(new Uri(_serverUrl, url).AbsoluteUri, filePath.FullName);
        }

        public void DownloadBulkUploadExcelSheet(FileInfo filePath)
        {
            var absoluteUri = new Uri(_serverUrl, "Download/BulkUploadExcelSheet").AbsoluteUri;
            _webClient.DownloadFile(absoluteUri, filePath.FullName);
        }


        public System.Collections.Generic.IEnumerable<ushort> GetManufacturerIds()
        {
            var uri = new Uri(_serverUrl, "Download/Manufacturers");
            var xmlContentBytes = _webClient.DownloadData(uri);
            using (var memStream = new MemoryStream(xmlContentBytes))
            {
                memStream.Seek(0, SeekOrigin.Begin);
                var doc = new XmlDocument();
                // With no resolver, no external resources referenced by the document are fetched
                // while it loads.
                doc.XmlResolver = null;
                doc.Load(memStream);
                // Collects every element named unsignedShort anywhere in the document, in document
                // order.
                var nodes = doc.GetElementsByTagName("unsignedShort");
                // ToList runs the parsing here, so a value that is not a number or is above 65535
                // throws from ushort.Parse inside this call.
                return nodes.OfType<XmlNode>().Select(node => node.InnerText).Select(ushort.Parse).ToList();
            }
        }
    }
}
