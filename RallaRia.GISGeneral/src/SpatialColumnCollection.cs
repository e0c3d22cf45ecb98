namespace RallaRia.GISGeneral
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Spatial data table column collection.
    /// </summary>
    public class SpatialColumnCollection : IEnumerable
    {
        /// <summary>
        /// Stores internally column data.
        /// </summary>
        private List<SpatialColumnBase> _columns = new List<SpatialColumnBase>();

        /// <summary>
        /// Dictionary with column indexes by column names.
        /// </summary>
        private Dictionary<string, int> _nameIndex = new Dictionary<string, int>();

        /// <summary>
        /// Determine the data table that contains this column collection.
        /// </summary>
        private SpatialDataTable _table;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpatialColumnCollection"/> class.
        /// </summary>
        /// <param name="table">Data Table.</param>
        public SpatialColumnCollection(SpatialDataTable table)
        {
            // The collection keeps this table so each added column can take its capacity and
            // back-reference from it.
            this._table = table;
        }

        /// <summary>
        /// Gets count of column collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this._columns.Count;
            }
        }

        /// <summary>
        /// Gets the column from a column collection by index.
        /// </summary>
        /// <param name="index">Column index.</param>
        /// <returns>Column of getting the column collection by index.</returns>
        public SpatialColumnBase this[int index]
        {
            get
            {
                return this._columns[index];
            }
        }

        /// <summary>
        /// Gets the column from a column collection by column name.
        /// </summary>
        /// <param name="name">Column Name.</param>
        /// <returns>Column of getting the column collection by name.</returns>
        public SpatialColumnBase this[string name]
        {
            get
            {
                // Lookup by name ignores surrounding square brackets and letter case, so
                // "[Depth]", "depth" and "DEPTH" find the same column. An unknown name throws
                // KeyNotFoundException.
                name = name.Trim('[', ']');
                name = name.ToLowerInvariant();
                int index = this._nameIndex[name];
                return this._columns[index];
            }
        }

        /// <summary>
        /// Creates a column by a given type and adds it to the column collection.
        /// </summary>
        /// <param name="name">Column name.</param>
        /// <param name="columnType">Column Type.</param>
        /// <returns>New SpatialDataColumn.</returns>
        public SpatialColumnBase Add(string name, Type columnType)
        {
            SpatialColumnBase sc;

            // A TimeSpan column, or any column named like ElapsedTime in any letter case, is
            // stored as object whatever type is requested.
            if (columnType == typeof(TimeSpan) || string.Compare(name, SpatialValueType.ElapsedTime.ToString(), true, CultureInfo.InvariantCulture) == 0)
            {
                sc = new SpatialColumn<object>();
            }
            else if (columnType == typeof(double))
            {
                sc = new SpatialColumn<double>();
            }
            else if (columnType == typeof(int))
            {
                sc = new SpatialColumn<int>();
            }
            else if (columnType == typeof(float))
            {
                sc = new SpatialColumn<float>();
            }
            else if (columnType == typeof(string))
            {
                sc = new SpatialColumn<string>();
            }
            else if (columnType == typeof(long))
            {
                sc = new SpatialColumn<long>();
            }
            else if (columnType == typeof(DateTime))
            {
                sc = new SpatialColumn<DateTime>();
            }
            else if (columnType == typeof(decimal))
            {
                sc = new SpatialColumn<decimal>();
            }
            else if (columnType == typeof(Guid))
            {
                sc = new SpatialColumn<Guid>();
            }
            else if (columnType == typeof(byte[]))
            {
                sc = new SpatialColumn<byte[]>();
            }
            else if (columnType == typeof(bool))
            {
                sc = new SpatialColumn<bool>();
            }
            else if (columnType == typeof(short))
            {
                sc = new SpatialColumn<short>();
            }
            else
            {
                // Any type not listed above is also stored as object.
                sc = new SpatialColumn<object>();
            }

            sc.ColumnName = name;
            this.Add(sc);

            return sc;
        }

        /// <summary>
        /// Adds a column to column collection.
        /// </summary>
        /// <param name="column">Column to add to column collection.</param>
        public void Add(SpatialColumnBase column)
        {
            // The ordinal passed here is the current column count, taken before the list grows, so
            // it equals the position the column gets in the list.
            column.Intialize(this._table.MinimumCapacity, this._columns.Count, this._table);
            // Names are keyed in lower case, so two names that differ only in case count as
            // duplicates and Dictionary.Add throws ArgumentException before the column is listed.
            string name = column.ColumnName.ToLowerInvariant();
            // The name index count stays equal to the column count, so this is the same position
            // as the ordinal above.
            this._nameIndex.Add(name, this._nameIndex.Count);
            this._columns.Add(column);
        }

        /// <summary>
        /// Clears column collection.
        /// </summary>
        public void Clear()
        {
            // Only the column definitions are dropped. The row count kept by the row collection is
            // not touched here.
            this._columns.Clear();
            this._nameIndex.Clear();
        }

        /// <summary>
        /// Determining Whether the Columns Collection Contains a Specific Value.
        /// </summary>
        /// <param name="name">Value to check for.</param>
        /// <returns>If found in the column collection, true; otherwise, false.</returns>
        public bool Contains(string name)
        {
            // Unlike the name indexer, this does not strip square brackets, so "[depth]" is not
            // found here.
            return this._nameIndex.ContainsKey(name.ToLowerInvariant());
        }

        /// <summary>
        /// Removes the specified item from the column collection.
        /// </summary>
        /// <param name="name">Name of column to remove from column collection.</param>
        public void Remove(string name)
        {
            // An unknown name leaves the collection unchanged and throws nothing.
            name = name.ToLowerInvariant();
            if (this._nameIndex.ContainsKey(name))
            {
                int index = this._nameIndex[name];
                this._columns.RemoveAt(index);

                // Update column ordinals
                int ordinal = 0;
                // Every column after the removed one moves down one place, so both the ordinals
                // and the name index are rebuilt from scratch. Any index or ordinal cached before
                // this call can point at another column afterwards.
                this._nameIndex.Clear();
                foreach (SpatialColumnBase column in this._columns)
                {
                    column.Ordinal = ordinal;
                    this._nameIndex.Add(column.ColumnName.ToLowerInvariant(), ordinal);
                    ordinal++;
                }
            }
        }

        /// <summary>
        /// Determines the index of a specific item in the column collection.
        /// </summary>
        /// <param name="name">Name of column to locate in the column collection.</param>
        /// <returns>The index of item if found in the column collection; otherwise, -1.</returns>
        public int IndexOf(string name)
        {
            // Like Contains, this ignores case but does not strip square brackets.
            name = name.ToLowerInvariant();
            int col;
            if (!this._nameIndex.TryGetValue(name, out col))
            {
                col = -1;
            }

            return col;
        }

        /// <summary>
        /// Returns an enumerator that can iterate through a collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the column collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // Yields columns in ordinal order.
            foreach (SpatialColumnBase column in this._columns)
            {
                yield return column;
            }
        }
    }
}
