/*
 * Wraps a column that starts as SpatialColumnIC<T> and forwards every member to it. After each
 * write path (SetData, CopyFromPreviousRow and both CopyFrom overloads), it checks whether to swap
 * in a different column. The swap happens once the table has more than 400 rows and
 * GetChangePercent exceeds 0.6, and it copies all current rows into a column made by the factory
 * or into a SpatialColumn<T>. The swap is one-way: afterwards the wrapped column is no longer the
 * IC type, so the check always passes. Intialize must run before any write, because the check
 * reads the table's row count.
 */
using System;

namespace RallaRia.GISGeneral
{ 
	public class SpatialColumnAutoIC<T> : SpatialColumnTemplateBase<T>
	{
		SpatialColumnBase _spatialColumn = new SpatialColumnIC<T>();
		/// <summary>
		/// The largest capacity requested so far, used to size the replacement column.
		/// </summary>
		int _capacity;
		SpatialDataTable _table;

        private bool noConvert = false;

		public override string ColumnName
		{
			get { return _spatialColumn.ColumnName; }
			set { _spatialColumn.ColumnName = value; }
		}

		public override void Intialize(int initialCapacity, int ordinal, SpatialDataTable table)
		{
			_table = table;
			_capacity = initialCapacity;
			_spatialColumn.Intialize(initialCapacity, ordinal, table);
		}

		public override object GetData(int i)
		{
            return _spatialColumn.GetData(i); 
		}

		public override void SetData(int i, object val)
		{
            _spatialColumn.SetData(i, val);            
            MakeOptimal();
		}

		public override bool IsNull(int i)
		{
            return _spatialColumn.IsNull(i);
		}

		public override Type DataType
		{
            get { return _spatialColumn.DataType; }
		}

        public override bool CompareWithPreviousRow(int i, int j)
        {
            return _spatialColumn.CompareWithPreviousRow(i, j);
        }

		public override void CopyFromPreviousRow(int row)
		{
			_spatialColumn.CopyFromPreviousRow(row);
            MakeOptimal();
		}

		public override void EnsureCapacity(int size, float incrementRate)
		{
			// Keeps the larger value so that a later conversion allocates at least this much; for
			// example, requests of 100 and then 250 leave 250.
			_capacity = Math.Max(size, _capacity);
			_spatialColumn.EnsureCapacity(size, incrementRate);
		}

		public override int Ordinal
		{
			get	{ return _spatialColumn.Ordinal; }
			internal set { _spatialColumn.Ordinal = value; }
		}

		internal override void RemoveRow(int rowIndex)
		{
            // Removals do not run the conversion check.
            _spatialColumn.RemoveRow(rowIndex);
		}

		internal override void RemoveRows(bool[] isDeleted)
		{
            _spatialColumn.RemoveRows(isDeleted);
		}

		internal override void CopyFrom(SpatialColumnBase columnBase)
		{
            _spatialColumn.CopyFrom(columnBase);
            MakeOptimal();
		}

		internal override void CopyFrom(SpatialColumnBase columnBase, SpatialRow[] newOrder)
		{
			// Rows are copied in the order given by newOrder, row by row, as the IC form has no
			// reordering copy.
			for (int i = 0; i < newOrder.Length; i++)
			{
				_spatialColumn.SetData(i, columnBase.GetData(newOrder[i].RowIndex));
			}
            MakeOptimal();
		}

		public override T this[int i]
		{
            get { return ((SpatialColumnTemplateBase<T>)_spatialColumn)[i]; }
			set
			{ ((SpatialColumnTemplateBase<T>)_spatialColumn)[i] = value; }
		}

        private void MakeOptimal()
        {
            if (!IsICOptimal())
            {
                ConvertToFC();
            }
        }

        private bool IsICOptimal()
        {
            // With 400 rows or fewer the change percent is not looked at. For example, 500 rows at
            // 0.7 convert, while 300 rows at 0.9 do not.
            if(_spatialColumn is SpatialColumnIC<T> && _table.RowCount > 400)
            {
                double changePercent = ((SpatialColumnIC<T>)_spatialColumn).GetChangePercent();
                if(changePercent > .6)
                {
                    return false;
                }
            }
            return true;
        }

        private void ConvertToFC()
        {
            if (!noConvert && _spatialColumn is SpatialColumnIC<T>)
            {
                SpatialColumnBase column = SpatialColumnFactory.CreateSpatialColumn<T>();
                if (column == null)
                {
                    // Used when the factory returns no column for T.
                    column = new SpatialColumn<T>();
                }
                // For example, a MinimumCapacity of 1000 and a _capacity of 600 give 1000.
                int capacity = Math.Max(_table.MinimumCapacity, _capacity);                
                column.Intialize(capacity, Ordinal, _table);
                column.ColumnName = ColumnName;
                // Values move as objects through GetData and SetData; only rows below RowCount are
                // copied.
                for (int i = 0; i < _table.RowCount; ++i)
                {
                    column.SetData(i, _spatialColumn.GetData(i));
                }
                // The column is swapped only after the copy finishes; from then on IsICOptimal
                // returns true and ConvertToFC does nothing.
                _spatialColumn = column;
            }
        }
	}
}
