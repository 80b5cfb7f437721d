using System;
using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

namespace lanleLor.SBus.Converters
{
    /// <summary>
    /// Writes a value rounded to two decimals.
    /// </summary>
    public class RoundCsvConverter : DoubleConverter
    {
        public override string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
        {
            return Math.Round((double)value, 2).ToString(row.Configuration.CultureInfo);
        }
    }

    /// <summary>
    /// Writes a row number with a point as splitter in every culture (1.2 is the second child of row 1),
    /// so that the import tells parents (whole numbers) from children.
    /// </summary>
    public class CommaToSplitterCsvConverter : DoubleConverter
    {
        public override string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
        {
            return ((double)value).ToString(CultureInfo.InvariantCulture);
        }
    }
}
