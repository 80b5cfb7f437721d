namespace dalnetix.Core.Util
{
    /// <summary>
    /// A read-only view of a two-dimensional array; it shows later changes of the array.
    /// </summary>
    public sealed class ReadOnlyTable<T>
    {
        private readonly T[,] table;

        private ReadOnlyTable(T[,] table) { this.table = table; }

        public static ReadOnlyTable<T> Create(T[,] table) { return new ReadOnlyTable<T>(table); }

        public T this[int row, int column] { get { return table[row, column]; } }

        public int Rows { get { return table.GetLength(0); } }

        public int Columns { get { return table.GetLength(1); } }
    }
}
