/*
 * Describes the product-file sheet, whose single File column lists the product files copied into
 * ProductFiles.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Description of the properties of the CytezaProd Sheet
    /// </summary>
    public class CytezaProdSheet : Sheet
    {
        /// <summary>
        ///  File column
        /// </summary>
        public Column File = new Column {Name = "File", Cell = new Cell(1)};
        /// <summary>
        /// Creates a users new CytezaProd sheet description for reading the excel
        /// </summary>
        public CytezaProdSheet()
        {
            // Used for the worksheet lookup, so the workbook tab must carry exactly this title.
            Name = "KNXPROD";
            Columns = new[] {File};
        }
    }
}
