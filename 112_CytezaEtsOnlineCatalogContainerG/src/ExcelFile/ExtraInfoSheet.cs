/*
 * Describes the extra-info sheet: an ID column followed by the file, version and description
 * columns that ExtraInfoProvider reads.
 */
#region Using Directives

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Description of the properties of the Extra info Sheet
    /// </summary>
    public class ExtraInfoSheet : Sheet
    {
        /// <summary>
        /// Reference column
        /// </summary>
        public Column ID = new Column {Name = "ID", Cell = new Cell(1)};
        /// <summary>
        /// File column
        /// </summary>
        public Column File = new Column {Name = "File", Cell = new Cell(2)};
        /// <summary>
        /// Version column
        /// </summary>
        public Column Version = new Column {Name = "Version", Cell = new Cell(3)};
        /// <summary>
        /// Description column
        /// </summary>
        public Column Description = new Column {Name = "Description", Cell = new Cell(4)};
        /// <summary>
        /// Constructs a users new ExtraInfo sheet description for reading the excel
        /// </summary>
        public ExtraInfoSheet()
        {
            // Must match the worksheet title exactly, because the sheet is looked up by this name.
            Name = "Extra Infos";
            // These are the same instances as the fields above, which keeps header validation and
            // the Sheet row calculation consistent with what ExtraInfoProvider reads.
            Columns = new[] { ID, File, Version, Description };
        }
    }
}
