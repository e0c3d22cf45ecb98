using System;
using System.Collections;
using System.Data;
using RallaRia.RepresentationSystem;


namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Maintains a collection of <see cref="ColumnData"/> items.  Also supports sorting all items
	/// by a single column as well as across multiple columns
	/// </summary>
	public class AggregatedData : IEnumerable
	{
		/// <summary>
		/// internal class that delegates the comparison to the ColumnData.
		/// </summary>
		private class ColumnDataComparer : IComparer
		{
			/// <summary>
			/// the spatial column on which the comparison will be made.
			/// sorting occurrs on only one column at a time.
			/// </summary>
			private string _spatialColumn;

			/// <summary>
			/// Constructor that takes a spatial column.  This sort methdo will create a unique instance of this object
			/// per spatial column.
			/// </summary>
			public ColumnDataComparer(SpatialValueType spatialColumn)
			{
				_spatialColumn = spatialColumn.ToString();
			}
            /// <summary>
            /// Constructor
            /// </summary>
            public ColumnDataComparer(string spatialColumnName)
            {
                _spatialColumn = spatialColumnName;
            }

			#region IComparer Members

			/// <summary>
			/// This compare uses the <see cref="IComparable">IComparable</see> interface to compare the values of columndata at the specific column.
			/// </summary>
			/// <returns>1 if x > y ; 0 if x == y ; -1 if x < y;</returns>
			public int Compare(object x, object y)
			{
				if (Object.ReferenceEquals(x, y))
					return 0;
				if (x == null)
					return -1;
				if (y == null)
					return 1;
				if (x.GetType() != y.GetType())
					return -1;
				if (!(x is ColumnData))
					return -1;
				if (!(y is ColumnData))
					return 1;

				ColumnData columnDataX = x as ColumnData;
				ColumnData columnDataY = y as ColumnData;

				// A missing column reads as null and sorts before any value.
				object columnX = columnDataX[_spatialColumn];
				object columnY = columnDataY[_spatialColumn];

				if (columnX == null && columnY == null)
					return 0;
				if (columnX == null)
					return -1;
				if (columnY == null)
					return 1;
                #region Compare by type
                // Each branch compares by columnX's runtime type; a columnY of another type makes
                // CompareTo throw.
                if (columnX is Boolean) // Boolean
                    return (Convert.ToBoolean(columnX).CompareTo(columnY));
                else if (columnX is Char) // Char
                    return (Convert.ToChar(columnX).CompareTo(columnY));
                else if (columnX is DateTime) // Datetime
                    return (Convert.ToDateTime(columnX).CompareTo(columnY));
                else if (columnX is Decimal) // Decimal
                    return (Convert.ToDecimal(columnX).CompareTo(columnY));
                else if (columnX is Double) // Double
                {
                    Double doubleX = Convert.ToDouble(columnX);
                    return (doubleX.CompareTo(columnY));
                }
                else if (columnX is Single) // Single
                    return (Convert.ToDouble(columnX).CompareTo(Convert.ToDouble(columnY)));
                else if (columnX is Guid) // Guid
                    return (((System.Guid)(columnX)).CompareTo(columnY));
                else if (columnX is Int32) // Int32
                    return (Convert.ToInt32(columnX).CompareTo(columnY));
                else if (columnX is Int64) // Int64
                    return (Convert.ToInt64(columnX).CompareTo(columnY));
                else if (columnX is string) // string
                    return (((string)columnX).CompareTo(columnY));
                else if (columnX is VariableNumber) // VariableNumber
                    return (((VariableNumber)columnX).CompareTo(columnY));
                #endregion
				
                // Unlisted value types always report less-than.
                return(-1);
			}
			#endregion
		}

		/// <summary>
		/// Stores a collidable collection of <see cref="ColumnData"/>
		/// </summary>
		ArrayList _discreteValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregatedData"/> class.
        /// </summary>
        public AggregatedData()
		{
			_discreteValues = new ArrayList();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregatedData"/> class with the given capacity.
        /// </summary>
		public AggregatedData(int capacity)
		{
			_discreteValues = new ArrayList(capacity);
		}

		/// <summary>
		/// Indexer property to get or set for specific row.
		/// </summary>
		public ColumnData this[int rowId]
		{
			get
			{
				return _discreteValues[rowId] as ColumnData;
			}
			set
			{
				// Setting past the end pads with null rows so the index becomes valid.
				if (rowId >=  _discreteValues.Count)
					for (int i = _discreteValues.Count; i <= rowId; ++i)
						_discreteValues.Add(null);
				_discreteValues[rowId] = value;
			}
		}

		/// <summary>
		/// Returns the number of rows in the array.
		/// </summary>
		public int Rows
		{
			get { return _discreteValues.Count; }
		}

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator to iterate the aggregate data
		/// </summary>
		/// <returns><see cref="IEnumerator"/></returns>
		public IEnumerator GetEnumerator()
		{
			// Wraps the list enumerator, so changing the list during enumeration invalidates it.
			return new AggregatedDataEnumerator(_discreteValues);
		}

        #region Internal Enumerator

		/// <summary>
		/// Internal enumerator class to allow the iteration of the aggregated data.
		/// </summary>
		private class AggregatedDataEnumerator : IEnumerator 
		{
			/// <summary>
			/// Enumerator to handle the iteration of the aggregated data collection.
			/// </summary>
			IEnumerator _discreteValues;
			
			/// <summary>
			/// The passed in collection is usually the internal collection of the aggregated data object.
			/// </summary>
			public AggregatedDataEnumerator(ArrayList discreteValues)
			{
				_discreteValues = discreteValues.GetEnumerator();
			}

			#region IEnumerator Members

			/// <summary>
			/// Move to the next item.  Returns false if no more items in the collection.
			/// </summary>
			public bool MoveNext()
			{
				return _discreteValues.MoveNext();
			}

			/// <summary>
			/// Reset the enumerator the the beginning of the aggregated data collection.
			/// </summary>
			public void Reset()
			{
				 _discreteValues.Reset();
			}

			/// <summary>
			/// Enumerates through <see cref="ColumnData"/> items.  
			/// </summary>
			public object Current
			{
				get
				{
					// Output is garbage unless enumerator is at the beginning or somewhere within the array // Leave it up to the implementor!
					return _discreteValues.Current as ColumnData;
				}
			}
			#endregion
		}
        #endregion

        #endregion

        #region Sort

        /// <summary>
        /// Sorts the aggregated data based on the specified <paramref name="spatialColumn"/>
        /// </summary>
        public void Sort(SpatialValueType spatialColumn)
        {

            // sorts by a single column
            // internal class created to delegate the column comparison back to the ColumnData
            _discreteValues.Sort(new ColumnDataComparer(spatialColumn));
        }

        /// <summary>
        /// Sorts the aggregated data based on the specified <paramref name="spatialColumnName"/>
        /// </summary>
        public void Sort(string spatialColumnName)
        {
            // sorts by a single column
            // internal class created to delegate the column comparison back to the ColumnData
            _discreteValues.Sort(new ColumnDataComparer(spatialColumnName));
        }

        #endregion
        #region Append

        /// <summary>
        /// appends <paramref name="data"/> rows to this object.  No sorting of any kind occurrs.  The
        /// new data is simply stacked at the bottom of this collection.
        /// </summary>
        /// <param name="data"><see cref="AggregatedData"/> to be appended</param>
        public void Append(AggregatedData data)
        {

            // Adds the same row objects, not copies; both collections then share them.
            this._discreteValues.AddRange(data._discreteValues);
        }
        #endregion

        #region Multi-Column Sort

        /// <summary>
        /// Sorts data records across multiple columns.  Sort is executed in the order the sortColumnNames are added.
        /// </summary>
        public void Sort(System.Collections.Generic.List<SpatialValueType> sortColumns)
        {
            // Copy columns used to sort into a DataTable. This will be a copy of what is already stored in 
            // _discreteValues, but we use this since it is the easiest way to order and group on multiple columns
            // we could create a new class to sort and group the data but it is cleaner to use the tried-and-true DataTable.DefaultView.Sort
            DataTable sortColumnsFlattened = new DataTable();
            // Sort expression such as "A,B"; column names must be valid for DataView.Sort.
            string orderBy = string.Empty;
            for (int iSortColumns = 0; iSortColumns < sortColumns.Count; iSortColumns++)
            {
                orderBy += sortColumns[iSortColumns].ToString();
                if (iSortColumns < sortColumns.Count - 1) orderBy += ",";
                sortColumnsFlattened.Columns.Add(sortColumns[iSortColumns].ToString(), Type.GetType("System.Object"));
            }

            for (int iDiscreteValues = 0; iDiscreteValues < _discreteValues.Count; iDiscreteValues++)
            {
                DataRow tableRow = sortColumnsFlattened.NewRow();
                for (int iSortColumns = 0; iSortColumns < sortColumns.Count; iSortColumns++)
                {
                    // A null value is stored and sorted as a null cell.
                    tableRow[iSortColumns] = ((ColumnData)_discreteValues[iDiscreteValues])[sortColumns[iSortColumns].ToString()];
                }
                sortColumnsFlattened.Rows.Add(tableRow);
            }

            ArrayList sortedList = new ArrayList();
            // ToTable materialises the view in sorted order so rows can be read by position.
            sortColumnsFlattened.DefaultView.Sort = orderBy;
            sortColumnsFlattened = sortColumnsFlattened.DefaultView.ToTable();
            for (int i = 0; i < sortColumnsFlattened.Rows.Count; i++)
            {
                for (int j = 0; j < _discreteValues.Count; j++)
                {
                    string strSortedListItems = string.Empty;
                    string strDiscreteValuesItems = string.Empty;
                    // Each row's values are joined with no separator and compared
                    // case-insensitively to find the original row, so different values that join
                    // to the same text can match the wrong row.
                    for (int iSortColumns = 0; iSortColumns < sortColumns.Count; iSortColumns++)
                    {
                        strSortedListItems += sortColumnsFlattened.Rows[i][sortColumns[iSortColumns].ToString()];
                        object objDiscreteValuesItem = ((ColumnData)_discreteValues[j])[sortColumns[iSortColumns].ToString()];
                        if (objDiscreteValuesItem != null)
                            strDiscreteValuesItems += objDiscreteValuesItem.ToString();
                    }
                    if (String.Compare(strSortedListItems, strDiscreteValuesItems, true) == 0)
                    {
                        sortedList.Add(_discreteValues[j]);
                        // Removing the matched row lets duplicate keys map to separate originals.
                        _discreteValues.RemoveAt(j);
                        break;
                    }
                }
            }

            // Rows that found no match are not added to the new list.
            _discreteValues = sortedList;
        }

		#endregion
    }
}
