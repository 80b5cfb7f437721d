/*
 * A 1-based row and column position on a worksheet.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile {
    public class Cell {
        public int Row = 1;
        public int Col = 1;
        /// <summary>
        /// Leaves Row at 1, so Cell(3) prints as (1|3).
        /// </summary>
        public Cell(int col) {
            Col = col;
        }
        public override string ToString() {
            return string.Format("({0}|{1})", Row, Col);
        }
        public Cell(int row, int col) {
            Row = row;
            Col = col;
        }
    }
}
