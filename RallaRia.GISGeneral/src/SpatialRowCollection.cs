namespace RallaRia.GISGeneral
{
    using System.Collections;

    /// <summary>
    /// Spatial data row collection.
    /// </summary>
    public class SpatialRowCollection : IEnumerable
    {
        /// <summary>
        /// Determines the minimum size of the data table.
        /// </summary>
        private int _minimumCapacity;

        /// <summary>
        /// Determine the number of rows in the data table.
        /// </summary>
        private int _rowCount;

        /// <summary>
        /// Determine the data table that contains this Data Row Collection.
        /// </summary>
        private SpatialDataTable _table;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpatialRowCollection"/> class.
        /// Create an instance of the Spatial Data Table Row Collection.
        /// </summary>
        /// <param name="table">Data Table.</param>
        internal SpatialRowCollection(SpatialDataTable table)
        {
            this._table = table;
            // The capacity is read once here and then used by Clear and New. Later changes to the
            // table's MinimumCapacity are not seen.
            this._minimumCapacity = table.MinimumCapacity;
        }

        /// <summary>
        /// Gets or sets count of row collection.
        /// </summary>
        public int Count
        {
            get
            {
                // This counts logical rows, which can be fewer than the storage capacity allocated
                // in each column.
                return this._rowCount;
            }

            internal set
            {
                this._rowCount = value;
            }
        }

        /// <summary>
        /// Gets the row in row collection by index.
        /// </summary>
        /// <param name="i">Row index.</param>
        /// <returns>Return spatial row by a given index of row collection.</returns>
        public SpatialRow this[int i]
        {
            get
            {
                // This builds a new view over index i on each call and does not check i against
                // Count.
                return new SpatialRow(i, this._table);
            }
        }

        /// <summary>
        /// Adds a new spatial row by a given array of objects.
        /// </summary>
        /// <param name="data">Data to add to a new row.</param>
        public void Add(object[] data)
        {
            // New grows the row count and the column storage before any value is written.
            var row = this.New();
            // Data needs at least one entry per column, in ordinal order, or indexing it throws
            // IndexOutOfRangeException. Extra entries are ignored.
            for (var colIndex = 0; colIndex < row.Columns.Count; colIndex++)
            {
                row.Columns[colIndex].SetData(row.RowIndex, data[colIndex]);
            }
        }

        /// <summary>
        /// Clears row collection.
        /// </summary>
        public void Clear()
        {
            this._rowCount = 0;
            for (int i = 0; i < this._table.Columns.Count; i++)
            {
                // Each column gets fresh storage at the minimum capacity and keeps the ordinal its
                // name currently maps to.
                this._table.Columns[i].Intialize(this._minimumCapacity, this._table.Columns.IndexOf(this._table.Columns[i].ColumnName), this._table);
            }
        }

        /// <summary>
        /// Creates a spatial row and automatic ensures size of data table.
        /// </summary>
        /// <returns>Create a spatial row.</returns>
        public SpatialRow New()
        {
            // The new row takes the index equal to the count before the increment, so indexes run
            // 0..Count-1.
            SpatialRow row = new SpatialRow(_rowCount, _table);

            this._rowCount++;
            // Storage is kept one slot ahead of the row count. For example, with a minimum
            // capacity of 100, the 100th row makes the count 100, and since 100 < 101 every column
            // is asked for 101 slots.
            if (this._minimumCapacity < this._rowCount + 1)
            {
                for (int i = 0; i < this._table.Columns.Count; i++)
                {
                    this._table.Columns[i].EnsureCapacity(this._rowCount + 1, this._table.RowIncrementRate);
                }
            }

            return row;
        }

        /// <summary>
        /// Removes a row from row collection.
        /// </summary>
        /// <param name="spatialRow">Spatial row to remove to row collection.</param>
        public void Remove(SpatialRow spatialRow)
        {
            // Every column must drop the same index so that the rows stay aligned across columns.
            for (int i = 0; i < this._table.Columns.Count; i++)
            {
                this._table.Columns[i].RemoveRow(spatialRow.RowIndex);
            }

            // SpatialRow objects hold a fixed index, so views taken before this call are not
            // renumbered.
            this._rowCount--;
        }

        public void Remove(SpatialRow[] spatialRows)
        {
            // The mask is sized to the current count, so each row index passed in must be below
            // Count or this throws IndexOutOfRangeException.
            var rowsToRemove = new bool[_rowCount];
            int rowCount = 0;

            for (int i = 0; i < spatialRows.Length; i++)
            {
                rowsToRemove[spatialRows[i].RowIndex] = true;
                rowCount++;
            }

            for (int i = 0; i < this._table.Columns.Count; i++)
            {
                // Each column removes all flagged rows in one pass, using the same mask.
                this._table.Columns[i].RemoveRows(rowsToRemove);
            }

            this._rowCount -= rowCount;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the rows.
        /// </summary>
        /// <returns>Returns an enumerator that iterates through the SpatialDataRows collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // Count is read on every step, and a fresh row view is yielded for each index.
            for (int i = 0; i < this.Count; i++)
            {
                yield return new SpatialRow(i, this._table);
            }
        }
    }
}
