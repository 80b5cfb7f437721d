/*
 * Forms the POST body for an export download; Downloader serializes it to JSON based on its
 * runtime type.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class DownloadExportRequest
    {
        public string MarketId { get; set; }
        public IEnumerable<ushort> ManufacturerIds { get; set; }
    }
}
