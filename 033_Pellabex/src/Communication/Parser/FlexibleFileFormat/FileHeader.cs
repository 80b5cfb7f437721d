/*
 * Holds the fixed start of a flexible file, a 4-byte file type id and a 2-byte format version. It
 * rejects null arrays or arrays of any other length, so a header read from a stream shorter than
 * six bytes fails here.
 */
using System;

namespace Pellabex.Communication.Parser.FlexibleFileFormat
{
    public class FileHeader
    {
        public byte[] FileTypeId { get; }

        public byte[] FileFormatVersion { get; }

        public FileHeader(byte[] fileTypeId, byte[] fileFormatVersion)
        {
            if (fileTypeId == null || fileTypeId.Length != 4) { throw new ArgumentException("Inncorect File Type Id bytes count. File Type Id consists of 4 bytes."); }
            if (fileFormatVersion == null || fileFormatVersion.Length != 2) { throw new ArgumentException("Inncorect File Format Version bytes count. File Format Version consists of 2 bytes."); }

            FileTypeId = fileTypeId;
            FileFormatVersion = fileFormatVersion;
        }
    }
}
