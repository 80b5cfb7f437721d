/*
 * Builds the semicolon-delimited data source file for the Word label mail merge. Create appends
 * three parts to one shared buffer in a fixed order: a header row of the eight column names, then
 * `offset` rows that hold only delimiters, then up to `count` copies of each label's row. It then
 * writes the whole buffer to dataSourcePath in one call. The buffer and the per-address counts are
 * instance fields that Create never resets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Cyteza.Ets.LabelCreator
{
    public sealed class DataSourceCreator
    {
        private const string Delimiter = ";";

        private readonly string dataSourcePath;

        private readonly StringBuilder stringBuilder;

        /// <summary>
        /// Number of copies of each individual address to write; zero or a negative value writes no
        /// label rows.
        /// </summary>
        private readonly int count;

        /// <summary>
        /// Number of all-empty rows written between the header and the first label row.
        /// </summary>
        private readonly int offset;

        /// <summary>
        /// Rows written so far per IndividualAddress. The cap of `count` is shared by every label
        /// with that address: with count 2 and two labels for the same address, the first label
        /// writes 2 rows and the second writes none.
        /// </summary>
        private Dictionary<string, int> labelCount;

        /// <summary>
        /// Header names, in the same order as the fields joined in CreateLine. Their count also
        /// sets the delimiters in an empty row.
        /// </summary>
        private List<string> columnNames = new List<string>(new[] { "IndividualAddress", "Description", "Product", "Program", "Manufacturer", "Room", "Trade", "ImagePath" }); 

        public DataSourceCreator(string dataSourcePath, int count, int offset)
        {
            this.dataSourcePath = dataSourcePath;
            this.count = count;
            this.offset = offset;
            stringBuilder = new StringBuilder();
            labelCount = new Dictionary<string, int>();
        }

        public void Create(LabelCollection labels)
        {
            // The header must come first, because the mail merge reads the first row as field
            // names.
            CreateHeader();
            CreateSkippedEntries();
            foreach (Label label in labels)
            {
                CreateLine(label);
            }
            File.WriteAllText(dataSourcePath, stringBuilder.ToString());
        }

        private void CreateSkippedEntries()
        {
            // Builds one empty record: 8 columns give 7 delimiters, i.e. eight empty fields. This
            // local shadows the field, which is why the next loop writes through
            // this.stringBuilder.
            var stringBuilder = new StringBuilder(columnNames.Count);
            for (int i = 0; i < (columnNames.Count - 1); i++)
            {
                stringBuilder.Append(Delimiter);
            }
            for (int i = 0; i < offset; i++)
            {
                this.stringBuilder.AppendLine(stringBuilder.ToString());
            }
        }

        /// <summary>
        /// The labels-header is the first entry in the csv
        /// </summary>
        private void CreateHeader()
        {
            foreach (string columnName in columnNames)
            {
                stringBuilder.Append(columnName);
                stringBuilder.Append(Delimiter);
            }
            // Drops the delimiter appended after the last column name.
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            stringBuilder.AppendLine();
        }

        /// <summary>
        /// Each label is written as a line into the csv
        /// </summary>
        /// <param name="label"></param>
        private void CreateLine(Label label)
        {
            for (int i = 0; i < count; i++)
            {
                // Values are joined as they are; null properties become empty text in the
                // concatenation. GetPicturePath needs ImageName to be non-null.
                var line = label.IndividualAddress
                    + Delimiter
                    + label.Description
                    + Delimiter
                    + label.Product
                    + Delimiter
                    + label.Program
                    + Delimiter
                    + label.Manufacturer
                    + Delimiter
                    + label.Room
                    + Delimiter
                    + label.Trade
                    + Delimiter
                    + GetPicturePath(label.ImageName); // do not remove!! this is necesary at MS Word 2007

                // A row is written only while this address has fewer than `count` rows, then the
                // counter is created at 1 or incremented.
                if (labelCount.ContainsKey(label.IndividualAddress) == false || (labelCount.ContainsKey(label.IndividualAddress) && labelCount[label.IndividualAddress] < count))
                {
                    stringBuilder.AppendLine(line);
                    if (labelCount.ContainsKey(label.IndividualAddress) == false)
                    {
                        labelCount.Add(label.IndividualAddress, 1);
                    }
                    else
                    {
                        labelCount[label.IndividualAddress] += 1;
                    }
                }
            }
        }

        private string GetPicturePath(string path)
        {
            // Doubles every backslash, so C:\img\a.png becomes C:\\img\\a.png.
            return path.Replace("\\", "\\\\");
        }
    }
}
