/*
 * Reads a sheet made of key blocks: a row with a key cell starts a block, and the rows after it
 * with an empty key belong to that block. For each row in the fixed data-row range, it fills a new
 * T from the key column and from every other column, including one level of sub-columns. When the
 * key changes, it calls newRow; it then passes each non-empty row to rowData. Callers keep their
 * current-block state in closures that these two callbacks share. Rows holding data before any key
 * has appeared are reported as invalid.
 */
#region Using Directives

using System;
using System.Linq;
using OfficeOpenXml;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Denotes a sheet that contains a key in the first column, followed by rows that represent the keys
    /// </summary>
    /// <typeparam name="T">The type of row data read from each row</typeparam>
    public class KeyedRowReader<T> where T : RowData, new()
    {
        /// <summary>
        /// <see cref="IValidationResultReporter"/> instance used to collect validation errors.
        /// </summary>
        private readonly IValidationResultReporter _reporter;
        /// <summary>
        /// Excel worksheet instance to search in.
        /// </summary>
        private readonly ExcelWorksheet _source;
        /// <summary>
        /// Column that contains the key column
        /// </summary>
        private readonly Column _keyColumn;
        /// <summary>
        /// Sheet that is being searched in
        /// </summary>
        private readonly Sheet _sheet;
        /// <summary>
        /// Callback that is executed when a new key is found
        /// </summary>
        private readonly Action<string> _newRow;
        /// <summary>
        /// Callback that is executed when a row is reported
        /// </summary>
        private readonly Action<T> _rowData;
        /// <summary>
        /// Array of other columns that need to be checked on each row
        /// </summary>
        private readonly Column[] _otherColumns;

        /// <summary>
        /// Constructs a new parser for a keyed row sheet
        /// </summary>
        /// <param name="reporter">Result reporter used to collect errors when validation is executed. </param>
        /// <param name="source"> Excel worksheet instance to search in. </param>
        /// <param name="keyColumn"> Column that contains the key column </param>
        /// <param name="sheet"> Sheet that is being searched in </param>
        /// <param name="newRow">Callback that is executed when a new key is found</param>
        /// <param name="rowData">Callback that is executed when a row is reported</param>
        public KeyedRowReader(IValidationResultReporter reporter, ExcelWorksheet source, Column keyColumn, Sheet sheet,
                           Action<string> newRow, Action<T> rowData)
        {
            _reporter = reporter;
            _source = source;
            _keyColumn = keyColumn;
            _sheet = sheet;
            // Null callbacks are replaced by no-ops, so Parse can call them without checks.
            _newRow = newRow ?? (_ => { });
            _rowData = rowData ?? (_ => {});
            // Columns are compared by reference, so keyColumn must be the same instance that
            // appears in sheet.Columns for it to be excluded here.
            _otherColumns = sheet.Columns.Where(column => column != keyColumn).ToArray();
        }

        /// <summary>
        /// Reads all information on the given row in the source
        /// </summary>
        /// <param name="row">The row to read</param>
        /// <returns>The row data object filled with information from the cells in the source</returns>
        private RowData ReadRow(int row)
        {
            // A new T for every row means no value carries over from the row before.
            RowData data = new T();

            data.Key = _source.GetValue<string>(row, _keyColumn.Cell.Col);

            foreach (Column column in _otherColumns)
            {
                data.Populate(column, _source.GetValue<string>(row, column.Cell.Col));
                // Only one level of sub-columns is read here. A column is always populated before
                // its sub-columns, which lets ProductRowData create its Comment or Description
                // first.
                foreach (Column subcolumn in column.Columns)
                {
                    data.Populate(subcolumn, _source.GetValue<string>(row, subcolumn.Cell.Col));
                }
            }
            return data;
        }

        /// <summary>
        /// Parses the source based on the given sheet
        /// </summary>
        public void Parse()
        {
            string key = null;
            foreach (int row in _sheet.DataRows)
            {
                RowData data = ReadRow(row);
                // Rows before the first key cannot belong to a block. They are reported only when
                // they contain data, then skipped.
                if (key == null && string.IsNullOrEmpty(data.Key))
                {
                    if (!data.IsEmpty())
                    {
                        _reporter.Error("Sheet '{0}' contains invalid Row '{1}'", _sheet.Name, row);
                    }
                    continue;
                }

                // Example: the rows "M1|en", "|de", "M2|fr" give newRow(M1), row en, row de,
                // newRow(M2), row fr. The key row's own values are data too. Two back-to-back
                // blocks with the same key do not call newRow a second time.
                if (!Equals(key, data.Key) && !string.IsNullOrEmpty(data.Key))
                {
                    key = data.Key;
                    _newRow(key);
                }

                // A row with a key but no other data still starts a block but sends no data. Blank
                // rows inside a block are skipped and do not end it.
                if (!data.IsEmpty())
                {
                    // ReadRow always creates a T, so this cast holds.
                    _rowData((T)data);
                }
            }
        }
    }
}
