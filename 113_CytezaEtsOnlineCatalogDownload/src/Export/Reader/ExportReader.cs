/*
 * Reads entries from an export zip archive, locating them through an IPathResolver. Every read
 * obtains the archive from the factory, copies the requested entry into a MemoryStream and
 * disposes the archive. Callers therefore get a rewound in-memory stream that does not depend on
 * the zip, or null when the entry is missing. Catalog info comes from the manufacturer's
 * exportinfo.json. Technical and extra info are found in two steps: first the catalog info is read
 * to get the file id, then the file itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Ionic.Zip;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;
using Cyteza.Ets.OnlineCatalog.Download.Export.Data;
using Cyteza.Ets.OnlineCatalog.Download.IndexFile;

namespace Cyteza.Ets.OnlineCatalog.Download.Export.Reader
{
    public class ExportReader : IExportReader
    {
        /// <summary>
        /// Invoked once per read; the archive it returns is disposed after each use.
        /// </summary>
        private readonly Func<ZipFile> _getZipFile;
        private readonly IPathResolver _pathResolver;
        private readonly JavaScriptSerializer _javaScriptSerializer;

        public ExportReader(Func<ZipFile> getZipFile, IPathResolver pathResolver)
        {
            _getZipFile = getZipFile;
            _pathResolver = pathResolver;
            _javaScriptSerializer = new JavaScriptSerializer();
        }

        public IndexFile.IndexFile ReadIndexFile(ushort manufacturerId)
        {
            // A using block accepts a null stream, so a missing index.json simply returns null.
            using (var stream = GetStream(_pathResolver.IndexFile(manufacturerId)))
                if (stream != null)
                    return IndexFile.IndexFile.Load(stream);
            return null;
        }

        public Stream ReadProductFile(ushort manufacturerId, Version schemaVersion)
        {
            return GetStream(_pathResolver.Product(manufacturerId, schemaVersion));
        }

        public Stream ReadPicture(ushort manufacturerId, string catalogItemId)
        {
            return GetStream(_pathResolver.Picture(manufacturerId, catalogItemId));
        }

        public CatalogInfoResponse ReadCatalogInfo(ushort manufacturerId, string catalogItemId)
        {
            // Parses the whole export info on every call and returns the first entry whose
            // CatalogItemId matches exactly, or null.
            using (var stream = GetStream(_pathResolver.ExportInfo(manufacturerId)))
                if (stream != null)
                {
                    using (var reader = new StreamReader(stream))
                    {
                        var export = _javaScriptSerializer.Deserialize<OnlineCatalogInfoExport>(reader.ReadToEnd());
                        return export.CatalogInfos.FirstOrDefault(info => info.CatalogItemId == catalogItemId);
                    }
                }
            return null;
        }

        public Stream ReadTechnicalInfo(ushort manufacurerId, string catalogItemId, string language)
        {
            // The language must match exactly. A missing catalog info, language entry or file all
            // yield null.
            var catalogInfo = ReadCatalogInfo(manufacurerId, catalogItemId);
            var techInfo = catalogInfo != null
                               ? catalogInfo.TechnicalInfos.FirstOrDefault(
                                   info => info.Language == language)
                               : null;
            return techInfo == null ? null : GetStream(_pathResolver.TechnicalInfo(manufacurerId, techInfo.Id));
        }

        public Stream ReadExtraInfo(ushort manufacurerId, string catalogItemId)
        {
            var catalogInfo = ReadCatalogInfo(manufacurerId, catalogItemId);
            // Null when the catalog info has no extra info.
            var extraInfo = catalogInfo != null ? catalogInfo.ExtraInfo : null;
            return extraInfo == null ? null : GetStream(_pathResolver.ExtraInfo(manufacurerId, extraInfo.Id));
        }

        private Stream GetStream(string entry)
        {
            // Stays null unless the entry exists.
            Stream stream = null;
            UsingZipEntry((zipEntry => {
                stream = new MemoryStream();
                zipEntry.Extract(stream);
                stream.Position = 0;
            }), entry);

            return stream;
        }

        private void UsingZipEntry(Action<ZipEntry> onZipEntry, string entry)
        {
            using (var zipFile = _getZipFile.Invoke())
            {
                // The lookup uses the resolver's exact name, backslashes included.
                if (zipFile.ContainsEntry(entry))
                    onZipEntry(zipFile[entry]);
            }
        }
    }
}
