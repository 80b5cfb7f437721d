/*
 * Parses a flexible file from a stream: a 4-byte type id and a 2-byte format version come first.
 * Then follow triplets of one type byte, a 2-byte big-endian length and that many data bytes,
 * repeated until the stream position reaches its length. All triplets are read eagerly into a list
 * before the reader is disposed.
 */
using System.Collections.Generic;
using System.IO;

namespace Pellabex.Communication.Parser.FlexibleFileFormat
{
    public class FlexibleFileFormatReader : IFlexibleFileFormatReader
    {
        private const int fileTypeIdLength = 4;
        private const int fileFormatVersionLength = 2;
        private const int dataLengthBytesLength = 2;

        public FlexibleFile Read(Stream stream)
        {
            IEnumerable<DataTriplet> dataTriplets = null;
            FileHeader fileHeader = null;

            // Disposing the BinaryReader also closes the passed stream, so callers cannot reuse it
            // after Read.
            using (var binaryReader = new BinaryReader(stream))
            {
                fileHeader = ReadFileHeader(binaryReader);
                dataTriplets = ReadDataTriplets(binaryReader);

            }

            return new FlexibleFile(fileHeader, dataTriplets);
        }

        private FileHeader ReadFileHeader(BinaryReader binaryReader)
        {
            return new FileHeader(binaryReader.ReadBytes(fileTypeIdLength), binaryReader.ReadBytes(fileFormatVersionLength));
        }

        private IEnumerable<DataTriplet> ReadDataTriplets(BinaryReader binaryReader)
        {
            var triplets = new List<DataTriplet>();

            while (!IsEndOfStream(binaryReader))
            {
                triplets.Add(ReadDataTriplet(binaryReader));
            }

            return triplets;
        }

        /// <summary>
        /// Needs a stream that reports Position and Length, since end of data is found by comparing
        /// them.
        /// </summary>
        private bool IsEndOfStream(BinaryReader binaryReader)
        {
            return binaryReader.BaseStream.Position == binaryReader.BaseStream.Length;
        }

        private DataTriplet ReadDataTriplet(BinaryReader binaryReader)
        {
            var propertyType = binaryReader.ReadByte();

            if (!CanReadDataLength(binaryReader))
            {
                throw new System.ArgumentException("Cannot read triplet. Inncorect binary block.");
            }

            var dataLength = CalculateDataLength(binaryReader.ReadBytes(dataLengthBytesLength));

            // A payload cut short by the end of the stream gives a shorter array, which
            // DataTriplet rejects.
            return new DataTriplet(propertyType, dataLength, binaryReader.ReadBytes(dataLength));
        }

        private bool CanReadDataLength(BinaryReader binaryReader)
        {
            // True when at least two bytes remain; for Length 10 and Position 8 after the type
            // byte, 8 <= 8 holds.
            return binaryReader.BaseStream.Position <= binaryReader.BaseStream.Length - dataLengthBytesLength;
        }

        private int CalculateDataLength(byte[] dataLengthBytes)
        {
            if(dataLengthBytes.Length != dataLengthBytesLength) { throw new System.ArgumentException("Inccorect bytes count"); }

            // Big-endian: bytes 0x01 and 0x2C give 256 + 44 = 300, so lengths range from 0 to
            // 65535.
            return (dataLengthBytes[0] << 8) + (dataLengthBytes[1]);
        }
    }
}
