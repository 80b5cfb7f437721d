/*
 * Describes a table in the workbook by its worksheet name and its header columns, which may nest
 * sub-columns. The first data row and the fixed range of data rows that readers iterate are
 * derived from these headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Abstract Table of data somewhere in the excel document
    /// </summary>
    public class Sheet
    {
        /// <summary>
        /// Title of the sheet
        /// </summary>
        public string Name;
        /// <summary>
        /// Column characteristics of the sheet to determine where the content starts
        /// </summary>
        public Column[] Columns;

        /// <summary>
        /// Determines the start of the row data section
        /// </summary>
        public int DataRowStart
        {
            get
            {
                Column[] columns = Columns;
                int start = 1;
                // Walks the header tree one level at a time, keeping the lowest header row, and
                // stops when a level has no sub-columns. Example: headers in row 1 with
                // sub-columns in row 2 give a start of 3.
                while (columns.Any())
                {
                    start = Math.Max(start, columns.Max(column=>column.Cell.Row));
                    columns = columns.SelectMany(column => column.Columns).ToArray();
                }
                return start+1;
            }
        }

        /// <summary>
        /// One row more then the maximum expected number of data rows
        /// </summary>
        public IEnumerable<int> DataRows
        {
            get
            {
                // Always yields Excel.MaxDataRows row numbers starting at DataRowStart, however
                // many rows actually hold data; readers skip the blank ones.
                return Enumerable.Range(DataRowStart, Excel.MaxDataRows);
            }
        }
    }
}
