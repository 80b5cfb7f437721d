/*
 * Declares the reading of exported catalog content per manufacturer: an IndexFile, a
 * CatalogInfoResponse, or streams for products, pictures and documents. The parameters are the
 * same as those of IExportClient's getters, except that there is no HasNewerIndexFile.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;
using Cyteza.Ets.OnlineCatalog.Download.IndexFile;

namespace Cyteza.Ets.OnlineCatalog.Download.Export.Reader
{
    public interface IExportReader
    {
        IndexFile.IndexFile ReadIndexFile(ushort manufacturerId);

        System.IO.Stream ReadProductFile(ushort manufacturerId, System.Version schemaVersion);

        Stream ReadPicture(ushort manufacturerId, string catalogItemId);

        CatalogInfoResponse ReadCatalogInfo(ushort manufacturerId, string catalogItemId);

        Stream ReadTechnicalInfo(ushort manufacurerId, string catalogItemId, string language);

        Stream ReadExtraInfo(ushort manufacurerId, string catalogItemId);
    }
}
