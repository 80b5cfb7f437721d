/*
 * Describes a sheet with three columns for market, language and life-type codes. Unlike the other
 * sheets, these columns are given only a cell position and no Name.
 */
#region Using Directives

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Definition of the columns of the CYTEZA sheet
    /// </summary>
    public class CytezaSheet : Sheet
    {
        /// <summary>
        /// Market column containing the market codes
        /// </summary>
        public Column Markets = new Column {Cell = new Cell(0,1)};
        /// <summary>
        ///   Language column containing the language codes
        /// </summary>
        public Column Languages = new Column {Cell = new Cell(0,2)};
        /// <summary>
        ///   Life-types column containing the life-types
        /// </summary>
        public Column LifeTypes = new Column { Cell = new Cell(0, 3) };
        /// <summary>
        /// Construtcs a new definition of the CYTEZA sheet
        /// </summary>
        public CytezaSheet()
        {
            Name = "CYTEZA";
            // The three fields are reused here as instances, so any reference comparison against
            // them matches this array.
            Columns = new[] { Markets, Languages, LifeTypes };
        }
    }
}
