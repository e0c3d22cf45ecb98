/*
 * Stores a column's values in a temporary file instead of memory. Intialize must run before any
 * other member: it creates the file, the reader and writer on the same stream, and a cache that is
 * handed this instance and the record size. Every access passes the row index and the stream to
 * the cache. _count marks how many rows have a record, and rows at or beyond it read as null
 * without touching the file. Removing and copying rows moves values one at a time through GetData
 * and SetData. Dispose closes the stream and deletes the file.
 */
using System;
using System.IO;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// A column kept in a temporary file of fixed-size records (IntegralSize bytes each: the value
    /// and its null flag), read and written through a two-region cache. The derived classes read
    /// and write one record at the file's current position through Reader and Writer.
    /// </summary>
    public abstract class SpatialColumnDiskBased<T> : SpatialColumnTemplateBase<T>, ISpatialColumnCallbacks<T>
    {
        private string _columnName;
        private int _ordinal;
        /// <summary>
        /// The owning table, used only for RowCount when rows are removed or copied.
        /// </summary>
        private SpatialDataTable _table;
        /// <summary>
        /// Rows that have a record (written null when they are made).
        /// </summary>
        private int _count;
        private string _fileName;
        /// <summary>
        /// One stream is shared by _reader, _writer and _cache, so all of them see the same current
        /// position.
        /// </summary>
        private FileStream _fileStream;
        private BinaryReader _reader;
        private BinaryWriter _writer;
        private SpatialColumnDiskCache<T> _cache;

        /// <summary>
        /// Bytes of one record in the file.
        /// </summary>
        protected abstract int IntegralSize { get; }

        protected BinaryReader Reader
        {
            get { return _reader; }
        }

        protected BinaryWriter Writer
        {
            get { return _writer; }
        }

        public abstract ValueRow<T> Read();
        public abstract void Write(ValueRow<T> valueRow);

        public override T this[int i]
        {
            // The getter returns the record's Value without checking IsNull or _count. The setter
            // always writes a non-null record.
            get { return _cache.GetValueRow(i, _fileStream).Value; }
            set { _cache.SetValueRow(i, new ValueRow<T>() { Value = value, IsNull = false }, _fileStream); }
        }

        public override string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        public override int Ordinal
        {
            get { return _ordinal; }
            internal set { _ordinal = value; }
        }

        public override Type DataType
        {
            get { return typeof(T); }
        }

        public override void Intialize(int initialCapacity, int ordinal, SpatialDataTable table)
        {
            _ordinal = ordinal;
            _table = table;
            // GetTempFileName creates an empty file, and FileMode.Create then opens it and
            // truncates it.
            _fileName = Path.GetTempFileName();
            _fileStream = new FileStream(_fileName, FileMode.Create, FileAccess.ReadWrite);
            _reader = new BinaryReader(_fileStream);
            _writer = new BinaryWriter(_fileStream);
            // IntegralSize is read here, so a derived class's record size must be available by the
            // time Intialize runs.
            _cache = new SpatialColumnDiskCache<T>(IntegralSize, this);
            _count = 0;
            // With _count reset to 0, an initialCapacity of 100 writes null records for rows 0 to
            // 99.
            EnsureCapacity(initialCapacity, 0);
        }

        public override object GetData(int i)
        {
            if (i >= _count)
            {
                // Rows past _count have no record, so they report null without reading the file.
                return null;
            }
            ValueRow<T> valueRow = _cache.GetValueRow(i, _fileStream);
            if (valueRow.IsNull)
            {
                return null;
            }
            return valueRow.Value;
        }

        public override void SetData(int i, object val)
        {
            // This grows the column first. For example, with _count at 3, SetData(5, x) writes
            // null records for rows 3, 4 and 5, then overwrites row 5.
            EnsureCapacity(i + 1, 0);
            if (val == null)
            {
                _cache.SetValueRow(i, new ValueRow<T>() { IsNull = true }, _fileStream);
                return;
            }
            T value;
            try
            {
                // Unboxing works only when val is exactly a boxed T. A boxed int stored into a
                // double column fails here, and Convert.ChangeType then turns it into 3.0. If the
                // conversion also fails, its exception propagates.
                value = (T)val;
            }
            catch
            {
                value = (T)Convert.ChangeType(val, typeof(T));
            }
            this[i] = value;
        }

        public override bool IsNull(int i)
        {
            return i >= _count || _cache.GetValueRow(i, _fileStream).IsNull;
        }

        public override bool CompareWithPreviousRow(int i, int j)
        {
            object first = GetData(i);
            object second = GetData(j);
            if (first == null || second == null)
            {
                // Two nulls count as equal, and a null never equals a value.
                return first == second;
            }
            // Equals on the boxed values compares by value, so two records holding the same T
            // match.
            return first.Equals(second);
        }

        public override void CopyFromPreviousRow(int row)
        {
            // This copies row - 1 into row, so row must be at least 1.
            SetData(row, GetData(row - 1));
        }

        /// <summary>
        /// Makes records, all null, up to size rows; the file grows as they are flushed.
        /// </summary>
        public override void EnsureCapacity(int size, float incrementRate)
        {
            while (_count < size)
            {
                // Each new record starts null, so a row that is made but never set reads as null.
                _cache.SetValueRow(_count, new ValueRow<T>() { IsNull = true }, _fileStream);
                _count++;
            }
        }

        internal override void RemoveRow(int rowIndex)
        {
            // Runs before the table's row count is decremented, as in SpatialColumn.
            int rowCount = _table.RowCount;
            // Each row after rowIndex moves down one place. For example, with RowCount 4 and
            // rowIndex 1, row 1 takes row 2, row 2 takes row 3, and row 3 is then set to null.
            for (int i = rowIndex; i < rowCount - 1; i++)
            {
                SetData(i, GetData(i + 1));
            }
            if (rowCount > 0)
            {
                SetData(rowCount - 1, null);
            }
        }

        internal override void RemoveRows(bool[] isDeleted)
        {
            int rowCount = _table.RowCount;
            int idx = 0;
            // Kept rows are packed to the front in their original order. For example, with
            // RowCount 5 and isDeleted [F,T,F,T,F], rows 0, 2 and 4 move to 0, 1 and 2. isDeleted
            // needs at least RowCount entries.
            for (int i = 0; i < rowCount; i++)
            {
                if (!isDeleted[i])
                {
                    SetData(idx, GetData(i));
                    idx++;
                }
            }
            // The rows freed at the end are set to null.
            for (; idx < rowCount; idx++)
            {
                SetData(idx, null);
            }
        }

        internal override void CopyFrom(SpatialColumnBase columnBase)
        {
            // The loop runs over this table's RowCount, not over the source column's row count.
            for (int i = 0; i < _table.RowCount; i++)
            {
                SetData(i, columnBase.GetData(i));
            }
        }

        internal override void CopyFrom(SpatialColumnBase columnBase, SpatialRow[] newOrder)
        {
            for (int i = 0; i < newOrder.Length; i++)
            {
                // Row i takes the source row at newOrder[i].RowIndex. Rows at or beyond
                // newOrder.Length keep their values.
                SetData(i, columnBase.GetData(newOrder[i].RowIndex));
            }
        }

        /// <summary>
        /// Closes and deletes the temporary file.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Clearing _fileStream makes a second Dispose skip the close and delete. The
                // finally block runs the base Dispose even if closing or deleting throws.
                if (_fileStream != null)
                {
                    _fileStream.Close();
                    _fileStream = null;
                    File.Delete(_fileName);
                }
            }
            finally
            {
                base.Dispose();
            }
        }
    }
}
