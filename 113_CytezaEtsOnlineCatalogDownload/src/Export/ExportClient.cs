/*
 * Answers catalog queries from an offline export by forwarding each one to the IExportReader given
 * to the constructor. Create is separate: it opens a zip archive and returns a new ExportReader
 * over it with a default PathResolver, without touching the injected reader.
 */
using System.IO;
using Ionic.Zip;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;
using Cyteza.Ets.OnlineCatalog.Download.Export.Reader;
using Cyteza.Ets.OnlineCatalog.Download.IndexFile;

namespace Cyteza.Ets.OnlineCatalog.Download.Export
{
    public class ExportClient : IExportClient
    {
        private readonly IExportReader _exportReader;

        public ExportClient(IExportReader exportReader)
        {
            _exportReader = exportReader;
        }

        public IExportReader Create(string zipFileName)
        {
            // A new ZipFile is opened every time the reader asks for one.
            return new ExportReader(() => new ZipFile(zipFileName), new PathResolver());
        }

        public IndexFile.IndexFile GetIndex(ushort manufacturerId)
        {
            return _exportReader.ReadIndexFile(manufacturerId);
        }

        /// <summary>
        /// Returns false when the export has no index for the manufacturer. Otherwise only a
        /// strictly higher version counts, so version 7 against a current 7 gives false and 8 gives
        /// true.
        /// </summary>
        public bool HasNewerIndexFile(ushort manufacturerId, ulong currentVersion)
        {
            var indexFile = _exportReader.ReadIndexFile(manufacturerId);
            if (indexFile == null)
                return false;
            return indexFile.Version > currentVersion;
        }

        public Stream GetProduct(ushort manufacturerId, System.Version schemaVersion)
        {
            return _exportReader.ReadProductFile(manufacturerId, schemaVersion);
        }

        public CatalogInfoResponse GetCatalogInfo(ushort manufacturerId, string catalogItemId)
        {
            return _exportReader.ReadCatalogInfo(manufacturerId, catalogItemId);
        }

        public Stream GetTechnicalInfo(ushort manufacurerId, string catalogItemId, string language)
        {
            return _exportReader.ReadTechnicalInfo(manufacurerId, catalogItemId, language);
        }

        public Stream GetExtraInfo(ushort manufacurerId, string catalogItemId)
        {
            return _exportReader.ReadExtraInfo(manufacurerId, catalogItemId);
        }

        public Stream GetPicture(ushort manufacurerId, string catalogItemId)
        {
            return _exportReader.ReadPicture(manufacurerId, catalogItemId);
        }
    }
}
