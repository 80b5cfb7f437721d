/*
 * Builds request addresses relative to a base server URI and hands them to a WebClientProxy, which
 * either writes the response to a file or returns raw bytes. Index and market files are fetched
 * with plain GET downloads through the private Download helper. Product downloads send a JSON body
 * made from DownloadProductRequest by POST. Manufacturer ids are read from an XML response.
 * Failures of the GET paths reach callers as the catalog exception types raised by the proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Xml;


namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class Downloader
    {
        private readonly Uri _serverUrl;
        private readonly WebClientProxy _webClient;

        public Downloader(Uri serverUrl)
        {
            _serverUrl = serverUrl;
            _webClient = new WebClientProxy();
        }

        public void DownloadIndex(ushort manufacturerId, FileInfo downloadIndexFilePath)
        {
            // The id is formatted in decimal, so manufacturer 131 requests "Download/Index/131"
            // relative to the server URI.
            Download(String.Format("Download/Index/{0}", manufacturerId), downloadIndexFilePath);
        }

        public void DownloadMarketFile(FileInfo downloadMarketFilePath)
        {
            Download("Download/MarketFile", downloadMarketFilePath);
        }

        public bool HasNewerIndexFile(ushort manufacturerId, ulong currentVersion)
        {
            return true;
        }

        public bool HasNewerMarketFile(ushort manufacturerId, ulong currentVersion)
        {
            return true;
        }

        public void DownloadProduct(IEnumerable<string> catalogItemIds, IEnumerable<string> languageIds, FileInfo downloadProductFilePath)
        {
            var uri = new Uri(_serverUrl, "Download/DownloadProduct");
            // Both sequences are materialized here, so a null argument throws before any request
            // is made.
            var request = new DownloadProductRequest {CatalogIds = catalogItemIds.ToArray(), LanguageIds = languageIds.ToArray()};
            var jSerializer = new DataContractJsonSerializer(typeof (DownloadProductRequest));
            using (var stream = new MemoryStream())
            {
                jSerializer.WriteObject(stream,request);
                // The stream must be rewound after writing, or the reader would start at the end
                // and send an empty body.
                stream.Position = 0;
                using (var reader = new StreamReader(stream))
                {
                    _webClient.DownloadFileWithPost(uri.AbsoluteUri, downloadProductFilePath.FullName, reader.ReadToEnd());
                }
            }
        }

        private void Download(string relativePath, FileInfo filePath)
        {
            // Relative resolution follows Uri rules: without a trailing slash on the base path,
            // its last segment is replaced by the relative path.
            var uri = new Uri(_serverUrl, relativePath);
            _webClient.DownloadFile(uri.AbsoluteUri, filePath.FullName);
        }

        public IEnumerable<ushort> GetManufacturerIds()
        {
            var uri = new Uri(_serverUrl, "Download/Manufacturers");
            var data = _webClient.DownloadData(uri);
            using(var stream = new MemoryStream(data))
            {
                stream.Seek(0, SeekOrigin.Begin);
                var xmlDocument = new XmlDocument();
                // With no resolver, the XML loader does not fetch external resources referenced by
                // the response.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(stream);
                var nodeList = xmlDocument.GetElementsByTagName("unsignedShort");
                // Every element named unsignedShort anywhere in the document is taken; ToList
                // parses them all here, so malformed text throws a FormatException inside this
                // call.
                return nodeList.OfType<XmlNode>().Select(node=>node.InnerText).Select(ushort.Parse).ToList();
            }
        }
    }

    /// <summary>
    /// Request body for product downloads; the serializer writes both public arrays as JSON members
    /// named after the properties.
    /// </summary>
    public class DownloadProductRequest
    {
        public string[] CatalogIds { get; set; }
        public string[] LanguageIds { get; set; }
    }
}
