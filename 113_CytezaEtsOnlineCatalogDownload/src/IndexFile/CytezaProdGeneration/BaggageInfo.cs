/*
 * Describes an accessory file by id, owning manufacturer and relative path, and derives its
 * location inside a container under the manufacturer's folder.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile.CytezaProdGeneration
{
    using System.IO;

    public class BaggageInfo
    {
        private readonly string _id;
        private readonly ManufacturerId _manufacturerId;
        private readonly string _relativePath;

        public ManufacturerId ManufacturerId
        {
            get { return _manufacturerId; }
        }

        public BaggageInfo(string id, ManufacturerId manufacturerId, string relativePath)
        {
            _id = id;
            _manufacturerId = manufacturerId;
            _relativePath = relativePath;
        }

        /// <summary>
        /// Null parts count as empty, so a null name yields just targetPath. If name is rooted,
        /// Path.Combine returns name alone.
        /// </summary>
        public BaggageInfo(string id, ManufacturerId manufacturerId, string targetPath, string name)
            : this(id, manufacturerId, Path.Combine(targetPath ?? string.Empty, name ?? string.Empty))
        {
        }

        public string Id
        {
            get { return _id; }
        }

        public string RelativePath
        { get { return _relativePath; } }

        /// <summary>
        /// For manufacturer 0x0083 and relative path Icons\a.png, this gives
        /// M-0083\Baggages\Icons\a.png, using the platform separator.
        /// </summary>
        public string RelativePathInContainer
        {
            get { return Path.Combine(_manufacturerId.ToString(), "Baggages", _relativePath); }
        }
    }
}
