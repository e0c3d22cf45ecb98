namespace RallaRia.GISGeneral
{
    using System;

    /// <summary>
    /// Spatial data row.
    /// </summary>
    public class SpatialRow
    {
        /// <summary>
        /// Determines the collection of columns in spatial table.
        /// </summary>
        private SpatialColumnCollection _columns;

        /// <summary>
        /// Determine the data table that contains this Spatial Row.
        /// </summary>
        private SpatialDataTable _table;

        /// <summary>
        /// Index of row in Spatial Row Collection.
        /// </summary>
        private int _rowIndex;

        /// <summary>
        /// Determines whether spatial row is a part of row collection.
        /// </summary>
        private bool _rowRelated;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpatialRow"/> class.
        /// Create an instance of the Spatial Data Table Row class with given rowIndex and table.
        /// </summary>
        /// <param name="rowIndex">Data Row index.</param>
        /// <param name="table">Data Table.</param>
        internal SpatialRow(int rowIndex, SpatialDataTable table)
        {
            this._rowIndex = rowIndex;
            this._columns = table.Columns;
            // A row built with an index belongs to the collection. Only such a row exposes
            // RowIndex.
            this._rowRelated = true;
            this._table = table;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpatialRow"/> class.
        /// Create an instance of the Spatial Data Table Row class with given table.
        /// </summary>
        /// <param name="table">Data Table.</param>
        internal SpatialRow(SpatialDataTable table)
        {
            this._table = table;
            this._columns = table.Columns;
            // A row built without an index is detached, and its RowIndex getter throws.
            this._rowRelated = false;
        }

        /// <summary>
        /// Gets the <see cref="SpatialDataTable"/> that is the parent of this DataRow.
        /// </summary>
        public SpatialDataTable Table
        {
            get
            {
                return this._table;
            }
        }

        /// <summary>
        /// Gets index of row in Spatial Row Collection.
        /// </summary>
        public int RowIndex
        {
            get
            {
                if (!this._rowRelated)
                {
                    // Detached rows have no position, so asking for one is an invalid operation.
                    throw new InvalidOperationException();
                }

                return this._rowIndex;
            }
        }

        /// <summary>
        /// Gets or sets columns in the spatial table.
        /// </summary>
        public SpatialColumnCollection Columns
        {
            get
            {
                return this._columns;
            }

            internal set
            {
                this._columns = value;
            }
        }

        /// <summary>
        /// Gets or sets the underlying spatial data in the table by column index.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>Underlying spatial data.</returns>
        public object this[int i]
        {
            get
            {
                // Reads and writes go through the column at ordinal i, using this row's index.
                return this._columns[i].GetData(this._rowIndex);
            }

            set
            {
                this._columns[i].SetData(this._rowIndex, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the specified spatial data in the table has a null value.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>If value is null, true; otherwise, false.</returns>
        public bool IsNull(int i)
        {
            return this._columns[i].IsNull(this._rowIndex);
        }

        /// <summary>
        /// Gets a value indicating whether the specified spatial data in the table has a null value.
        /// </summary>
        /// <param name="name">Column name.</param>
        /// <returns>If value is null, true; otherwise, false.</returns>
        public bool IsNull(string name)
        {
            return this._columns[name].IsNull(this._rowIndex);
        }

        /// <summary>
        /// Gets the typed underlying spatial data in the table by column index.
        /// </summary>
        /// <typeparam name="T">Column Type.</typeparam>
        /// <param name="i">Column index.</param>
        /// <returns>Typed underlying spatial data.</returns>
        public T GetTypedValue<T>(int i)
        {
            // T must match the column's element type exactly, for example double for a
            // SpatialColumn<double>, or the cast throws InvalidCastException.
            return ((SpatialColumnTemplateBase<T>)this._columns[i])[this._rowIndex];
        }

        /// <summary>
        /// Gets the typed underlying spatial data in the table by column name.
        /// </summary>
        /// <typeparam name="T">Column Type.</typeparam>
        /// <param name="name">Column name.</param>
        /// <returns>Typed underlying spatial datal.</returns>
        public T GetTypedValue<T>(string name)
        {
            // The name is resolved like the name indexer: brackets and case are ignored, and an
            // unknown name throws.
            return ((SpatialColumnTemplateBase<T>)this._columns[name])[this._rowIndex];
        }

        /// <summary>
        /// Sets the typed underlying spatial data in the table by column index.
        /// </summary>
        /// <typeparam name="T">Column Type.</typeparam>
        /// <param name="index">Column index.</param>
        /// <param name="value">Value to set.</param>
        public void SetTypedValue<T>(int index, T value)
        {
            ((SpatialColumnTemplateBase<T>)this._columns[index])[this._rowIndex] = value;
        }

        /// <summary>
        /// Sets the typed underlying spatial data in the table by column name.
        /// </summary>
        /// <typeparam name="T">Column Type.</typeparam>
        /// <param name="name">Column name.</param>
        /// <param name="value">Value to set.</param>
        public void SetTypedValue<T>(string name, T value)
        {
            ((SpatialColumnTemplateBase<T>)this._columns[name])[this._rowIndex] = value;
        }

        /// <summary>
        /// Gets or sets the underlying spatial data in the table by column name.
        /// </summary>
        /// <param name="name">Column name.</param>
        /// <returns>Underlying spatial data.</returns>
        public object this[string name]
        {
            get
            {
                return this._columns[name].GetData(this._rowIndex);
            }

            set
            {
                this._columns[name].SetData(this._rowIndex, value);
            }
        }

        /// <summary>
        /// Gets or sets the underlying spatial data in the table by column.
        /// </summary>
        /// <param name="column">Spatial data column.</param>
        /// <returns>Underlying spatial data.</returns>
        public object this[SpatialColumnBase column]
        {
            get
            {
                // The column's Ordinal is used as a position in this row's collection, so the
                // column must come from this table.
                return this[column.Ordinal];
            }

            set
            {
                this[column.Ordinal] = value;
            }
        }

        /// <summary>
        /// Compares the specified column with same column in row before.
        /// </summary>
        /// <param name="i">Column index.</param>
        /// <returns>True if data differ, false if not.</returns>
        public bool CompareWithPreviousRow(int i)
        {
            // The first row has no predecessor and always reports no difference. RowIndex throws
            // for a detached row.
            if (this.RowIndex == 0)
            {
                return false;
            }

            // The result is true when this row's value differs from the value in the row just
            // above it.
            return this._columns[i].CompareWithPreviousRow(this.RowIndex, this.RowIndex - 1);
        }
    }
}
