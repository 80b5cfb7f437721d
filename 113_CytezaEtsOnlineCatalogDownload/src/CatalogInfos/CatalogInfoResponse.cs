/*
 * Holds the JSON returned for one catalog item, as parsed by Downloader.DownloadCatalogInfo with
 * JavaScriptSerializer. That serializer matches JSON names to these property names, so renaming a
 * property stops that field from being filled.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.Download.CatalogInfos
{
    public class CatalogInfoResponse
    {
        public string Url { get; set; }
        public ExtraInformation ExtraInfo { get; set; }
        /// <summary>
        /// Each entry carries its own language, version and file name, and may appear once per
        /// language.
        /// </summary>
        public List<VersionedInfo> TechnicalInfos { get; set; }
        public string CatalogItemId { get; set; }
        public List<CatalogComment> Comments { get; set; }
        public List<CatalogDescription> Descriptions { get; set; }
        public string LifeType { get; set; }

        public class CatalogComment
        {
            public string Language { get; set; }
            public string Text { get; set; }
            /// <summary>
            /// The dates are kept as the server's text and are never parsed here.
            /// </summary>
            public string StartDate { get; set; }
            public string EndDate { get; set; }
        }

        public class CatalogDescription
        {
            public string Language { get; set; }
            public string Text { get; set; }
        }

        public class VersionedInfo
        {
            public string Id { get; set; }
            public string Description { get; set; }
            public string Version { get; set; }
            public string Language { get; set; }
            public string Filename { get; set; }
        }

        public class ExtraInformation
        {
            public string Id { get; set; }
            public string Description { get; set; }
            public string Version { get; set; }
            public string Filename { get; set; }
        }
    }
}
