using System.Linq;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Common interface for row data objects
    /// </summary>
    public abstract class RowData
    {
        /// <summary>
        /// The identifier of the row data (used to bind keyed rows)
        /// </summary>
        public string Key;

        /// <summary>
        /// Transfers data vom the excel cells into the row data object
        /// </summary>
        /// <param name="column">The column the value came from</param>
        /// <param name="value">The value to put into the data object</param>
        public abstract void Populate(Column column, string value);

        /// <summary>
        /// Determines wehter the data object is meaningful to the rest of the system
        /// </summary>
        /// <returns>True if the object contains meanigful data</returns>
        public abstract bool IsEmpty();
    }
}
