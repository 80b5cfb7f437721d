/*
 * Two interfaces for serving catalog exports per manufacturer. IExportClient returns the index,
 * product files, catalog info, pictures and documents, and IPathResolver maps the same keys to
 * path strings and directories. Every lookup is keyed by the ushort manufacturer id, with a
 * catalog item id, language or schema version added where needed.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;
using Cyteza.Ets.OnlineCatalog.Download.Export.Reader;
using Cyteza.Ets.OnlineCatalog.Download.IndexFile;

namespace Cyteza.Ets.OnlineCatalog.Download.Export
{
    public interface IExportClient
    {
        /// <summary>
        /// Gets the index.
        /// </summary>
        IndexFile.IndexFile GetIndex(ushort manufacturerId);
        /// <summary>
        /// Takes the version as ulong, the same type as IndexFileData.Version, so a stored index
        /// version can be passed in directly.
        /// </summary>
        bool HasNewerIndexFile(ushort manufacturerId, ulong currentVersion);
        /// <summary>
        /// Gets the product.
        /// </summary>
        Stream GetProduct(ushort manufacturerId, System.Version schemaVersion);

        /// <summary>
        /// Gets the catalog info.
        /// </summary>
        CatalogInfoResponse GetCatalogInfo(ushort manufacturerId, string catalogItemId);
        /// <summary>
        /// Gets the technical info.
        /// </summary>
        Stream GetTechnicalInfo(ushort manufacurerId, string catalogItemId, string language);
        /// <summary>
        /// Gets the extra info.
        /// </summary>
        Stream GetExtraInfo(ushort manufacurerId, string catalogItemId);
        /// <summary>
        /// Gets the picture.
        /// </summary>
        Stream GetPicture(ushort manufacurerId, string catalogItemId);
    }

    public interface IPathResolver
    {
        string IndexFile(ushort manufacturerId);
        /// <summary>
        /// Product paths are keyed by manufacturer and schema version together.
        /// </summary>
        string Product(ushort manufacturerId, System.Version schemaVersion);
        string Picture(ushort manufacturerId, string catalogItemId);
        string ExtraInfo(ushort manufacturerId, string extraInfoId);
        string TechnicalInfo(ushort manufacturerId, string technicalInfoId);
        string ExportInfo(ushort manufacturerId);
        string ExtraInfoDirectory { get; }
        string TechnicalInfoDirectory { get; }
        string PictureDirectory { get; }
        string ProductDirectory { get; }
    }
}
