/*
 * Pairs a parsed file header with its data triplets; both are required, and null throws
 * ArgumentNullException. The triplet sequence is kept as given, so a lazily built sequence is not
 * evaluated here.
 */
using System;
using System.Collections.Generic;

namespace Pellabex.Communication.Parser.FlexibleFileFormat
{
    public class FlexibleFile
    {
        public FileHeader FileHeader { get; }

        public IEnumerable<DataTriplet> DataTriplets { get; }

        public FlexibleFile(FileHeader fileHeader, IEnumerable<DataTriplet> dataTriplets)
        {
            if(fileHeader == null) { throw new ArgumentNullException("File Header cannot be null."); }
            if (dataTriplets == null) { throw new ArgumentNullException("Data Triplets collection cannot be null."); }

            this.FileHeader = fileHeader;
            DataTriplets = dataTriplets;
        }
    }
}
