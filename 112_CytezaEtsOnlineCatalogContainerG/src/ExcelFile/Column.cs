/*
 * A named column at a cell, which can hold nested sub-columns.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile {
    public class Column {
        public string Name;
        public Cell Cell;
        public override string ToString() {
            return string.Format("{0} {1}", Name, Cell);
        }
        /// <summary>
        /// Starts as an empty array instead of null, so it can be enumerated without a check.
        /// </summary>
        public Column[] Columns = new Column[0];
    }
}
