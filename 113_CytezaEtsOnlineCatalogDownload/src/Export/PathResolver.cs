/*
 * Builds the backslash-separated entry names under which an export archive stores each
 * manufacturer's files, with one folder per manufacturer number and subfolders per file kind.
 */
using System;

namespace Cyteza.Ets.OnlineCatalog.Download.Export
{
    public class PathResolver : IPathResolver
    {
        public string IndexFile(ushort manufacturerId)
        {
            return (string.Format("{0}\\index.json", manufacturerId));
        }

        /// <summary>
        /// For manufacturer 131 and schema version 1.2, this gives 131\products\1.2.knxprod. The
        /// version text comes from Version.ToString, so 1.2.0 gives a different name.
        /// </summary>
        public string Product(ushort manufacturerId, Version schemaVersion)
        {
            return (string.Format("{0}\\{1}\\{2}.knxprod", manufacturerId, ProductDirectory, schemaVersion));
        }

        public string Picture(ushort manufacturerId, string catalogItemId)
        {
            return (string.Format("{0}\\{1}\\{2}.jpg", manufacturerId, PictureDirectory, catalogItemId));
        }

        /// <summary>
        /// Takes the extra-info id from the catalog info, not the catalog item id; TechnicalInfo
        /// does the same with a technical-info id.
        /// </summary>
        public string ExtraInfo(ushort manufacturerId, string extraInfoId)
        {
            return (string.Format("{0}\\{1}\\{2}.zip", manufacturerId, ExtraInfoDirectory, extraInfoId));
        }

        public string TechnicalInfo(ushort manufacturerId, string technicalInfoId)
        {
            return (string.Format("{0}\\{1}\\{2}.pdf", manufacturerId, TechnicalInfoDirectory, technicalInfoId));
        }

        public string ExportInfo(ushort manufacturerId)
        {
            return (string.Format("{0}\\exportinfo.json", manufacturerId));
        }

        public string ExtraInfoDirectory { get { return "extrainfos"; } }
        public string TechnicalInfoDirectory { get { return "technicalinfos"; } }
        public string PictureDirectory { get { return "pictures"; } }
        public string ProductDirectory { get { return "products"; } }

    }
}
