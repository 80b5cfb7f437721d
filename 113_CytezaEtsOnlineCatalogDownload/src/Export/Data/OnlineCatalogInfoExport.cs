/*
 * Holds the catalog info entries of an export; the parameterless constructor and settable list let
 * JavaScriptSerializer fill it.
 */
using System.Collections.Generic;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;

namespace Cyteza.Ets.OnlineCatalog.Download.Export.Data
{
    public class OnlineCatalogInfoExport
    {
        public OnlineCatalogInfoExport()
        {
            // Starts non-null, so Add works on a new instance.
            CatalogInfos = new List<CatalogInfoResponse>();
        }

        public List<CatalogInfoResponse> CatalogInfos { get; set; }

        public void Add(CatalogInfoResponse catalogInfoResponse)
        {
            CatalogInfos.Add(catalogInfoResponse);
        }
    }
}
