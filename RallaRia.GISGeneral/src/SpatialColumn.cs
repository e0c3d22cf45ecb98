/*
 * Stores one typed column of a SpatialDataTable, either in managed arrays (_storage for values,
 * _hasValue for per-row null flags) or, once an OutOfMemoryException is caught, in a temporary
 * file mapped into memory through Win32 calls. On disk each row is one flag byte followed by
 * DataSize value bytes, so row i starts at byte i * (DataSize + 1). Every disk read or write first
 * calls GetCurrentFileMapping so a view covers the offset, then copies with Marshal.Copy at
 * _fileMapping + offset - _currentfileViewBeginning. The switch to disk is one-way: nothing sets
 * _isInMemoryMappedDisk back to false. Dispose unmaps the view, closes the mapping and deletes the
 * temporary file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace RallaRia.GISGeneral
{
  /// <summary>
  /// For the columns to hold on to a typed array
  /// </summary>
  /// <typeparam name="T">Data type</typeparam>
  public class SpatialColumn<T> : SpatialColumnTemplateBase<T>
  {

    #region Private members
    /// <summary>
    /// Passed to CreateFile as the creation disposition, so an existing temporary file is reopened
    /// rather than replaced when the mapping is rebuilt larger.
    /// </summary>
    private const int OpenAlways = 4;
    /// <summary>
    /// Access mask handed to MapViewOfFile for every view.
    /// </summary>
    private const int FileMapAccess = 31;
    /// <summary>
    /// Values in memory mode; set to null once the column moves to disk.
    /// </summary>
    private T[] _storage;
    /// <summary>
    /// Parallel to _storage: 1 means the row holds a value, 0 means null.
    /// </summary>
    private byte[] _hasValue;
    private string _columnName;
    /// <summary>
    /// Rows the storage can hold; in disk mode it also bounds the file size and the end-of-view
    /// check in GetCurrentFileMapping.
    /// </summary>
    private int _capacity;
    private int _ordinal;
    private SpatialDataTable _table;
    /// <summary>
    /// Temporary file path from Path.GetTempFileName; deleted in Dispose.
    /// </summary>
    string _memoryMappedFile = string.Empty;
    /// <summary>
    /// Number of allocation-granularity units per view; halved whenever MapViewOfFile fails.
    /// </summary>
    uint _numberOfGranularityToFetch = 240;
    private bool _isInMemoryMappedDisk = false;
    /// <summary>
    /// Handle returned by CreateFileMapping; views are mapped from it.
    /// </summary>
    private IntPtr _fileMappingObject;
    /// <summary>
    /// Base address of the currently mapped view, or IntPtr.Zero when none is mapped.
    /// </summary>
    private IntPtr _fileMapping;
    /// <summary>
    /// File offset where the current view starts; subtracted from absolute offsets to get the
    /// address inside the view.
    /// </summary>
    uint _currentfileViewBeginning;
    /// <summary>
    /// View length in bytes; 0 means the view runs to the end of the mapping.
    /// </summary>
    uint _currentFileViewSize;
    /// <summary>
    /// Cached system allocation granularity; 0 until GetGranularity first runs.
    /// </summary>
    uint _allocationGranularity;
    #endregion

    #region contructor
    /// <summary>
    /// Initializes a new instance of the column.
    /// </summary>
    public SpatialColumn()
    {
    }
    #endregion

    #region public members
    /// <summary>
    /// Gets the <see cref="T:RallaRia.GISGeneral.SpatialColumn`1"/> at the specified index.
    /// </summary>
    /// <value></value>
    public override T this[int i]
    {
      // Returns the typed value. Unlike GetData, a null row is not returned as null here but
      // raises an exception, so callers must test IsNull first.
      get
      {
        if (!_isInMemoryMappedDisk)
        {
          return _storage[i];
        }
        // For a double column (DataSize 8), row 3 gives start 27: the flag sits at byte 27 and the
        // value at bytes 28 to 35.
        int start = i * (this.DataSize + 1);
        byte[] isDataNotNull = new byte[1] { 0 };
        this.GetCurrentFileMapping((uint)start);
        System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), isDataNotNull, 0, 1);
        if (isDataNotNull[0] > 0)
        {
          byte[] data = new byte[DataSize];
          // The value bytes follow the flag byte, and the view is re-checked because the value may
          // lie past the part already covered.
          start++;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data, 0, DataSize);
          return FromByteArray(data);
        }
        else
          throw new Exception("use IsNULL");
      }
      // Writing always marks the row as holding a value; clearing a row goes through SetData with
      // null.
      set
      {
        if (!_isInMemoryMappedDisk)
        {
          _storage[i] = value;
          _hasValue[i] = 1;
        }
        else
        {
          // The flag byte is written before the value, each after its own view check.
          byte[] isDataNotNull = new byte[1];
          int start = i * (this.DataSize + 1);
          this.GetCurrentFileMapping((uint)start);
          isDataNotNull[0] = 1;
          System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
          byte[] data = this.ToByteArray(value);
          start++;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);
        }
      }
    }
    #endregion

    #region internal members
    /// <summary>
    /// Removes one row by shifting later rows up one slot; the table's RowCount is read before any
    /// count change made elsewhere.
    /// </summary>
    internal override void RemoveRow(int row)
    {
      if (!_isInMemoryMappedDisk)
      {
        // New arrays keep the same length, so capacity is unchanged; rows before RowCount other
        // than the removed one are compacted in order.
        try
        {
          T[] newArray = new T[this._storage.Length];
          byte[] newHasValue = new byte[this._storage.Length];
          int idx = 0;

          for (int i = 0; i < this._table.RowCount; i++)
          {
            if (i != row)
            {
              newArray[idx] = _storage[i];
              newHasValue[idx] = _hasValue[i];
              idx++;
            }
          }

          this._storage = newArray;
          this._hasValue = newHasValue;
        }
        catch (System.OutOfMemoryException)
        {
          // Passing _capacity + 1 makes the capacity check in MapToMemoryMappedFile true, forcing
          // the switch to disk; the retry then takes the disk branch.
          MapToMemoryMappedFile(this._capacity + 1, 0.1f);
          RemoveRow(row);
        }
      }
      else
      {
        byte[] isDataNotNull = new byte[1];
        byte[] data = new byte[DataSize];
        // Each step copies record j+1 onto record j. For row 2, record 3 moves to 2, record 4 to
        // 3, and so on. The flag is always copied; value bytes only when the flag is set.
        for (int j = row; j < this._table.RowCount; j++)
        {
          int start = (j + 1) * (this.DataSize + 1);
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), isDataNotNull, 0, 1);
          start = j * (this.DataSize + 1);
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
          if (isDataNotNull[0] != 0)
          {
            start = (j + 1) * (this.DataSize + 1) + 1;
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data, 0, DataSize);
            start = j * (this.DataSize + 1) + 1;
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);
          }
        }
      }
    }
    /// <summary>
    /// Removes every row whose entry in deleted is true, keeping the rest in their order; deleted
    /// must have at least RowCount entries.
    /// </summary>
    internal override void RemoveRows(bool[] deleted)
    {
      if (!_isInMemoryMappedDisk)
      {
        try
        {
          T[] newArray = new T[this._storage.Length];
          byte[] newHasValue = new byte[this._storage.Length];
          int idx = 0;
          for (int i = 0; i < this._table.RowCount; i++)
          {
            if (!deleted[i])
            {
              newArray[idx] = _storage[i];
              newHasValue[idx] = _hasValue[i];
              idx++;
            }
          }

          this._storage = newArray;
          this._hasValue = newHasValue;
        }
        catch (System.OutOfMemoryException)
        {
          // Same forced switch to disk as in RemoveRow, then the call is repeated in disk mode.
          MapToMemoryMappedFile(this._capacity + 1, 0.1f);
          RemoveRows(deleted);
        }
      }
      else
      {
        // deletedRows counts deletions seen so far and equals how far the current row moves up.
        // With deleted = [F,T,F,T,F], row 2 moves to 1 and row 4 moves to 2.
        int deletedRows = 0;
        byte[] isDataNotNull = new byte[1];
        byte[] data = new byte[DataSize];
        for (int j = 0; j < this._table.RowCount; j++)
        {
          if (deleted[j])
          {
            deletedRows++;
          }
          // Rows before the first deletion stay where they are, so they are skipped.
          if (deletedRows > 0 && !deleted[j])
          {
            int start = j * (this.DataSize + 1);
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), isDataNotNull, 0, 1);
            start = (j - deletedRows) * (this.DataSize + 1);
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
            if (isDataNotNull[0] != 0)
            {
              start = j * (this.DataSize + 1) + 1;
              this.GetCurrentFileMapping((uint)start);
              System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data, 0, DataSize);
              start = (j - deletedRows) * (this.DataSize + 1) + 1;
              this.GetCurrentFileMapping((uint)start);
              System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);
            }
          }
        }
      }
    }
    /// <summary>
    /// Grows storage so at least size rows fit, using increment as a fraction of the current
    /// length.
    /// </summary>
    public override void EnsureCapacity(int size, float increment)
    {
      if (!_isInMemoryMappedDisk)
      {
        try
        {
          // A zero rate would never grow the array, so 10% is used instead.
          if (increment == 0)
            increment = 0.1F;

          if (_capacity < size)
          {
            // Length 200 with rate 0.1 gives 200 + 20 = 220; an empty array starts at 20.
            int newCapacity = _storage.Length == 0 ? 20 : System.Convert.ToInt32(_storage.Length * increment) + _storage.Length;

            // If the growth step is still too small (size 300 against 220), it jumps to size + 10
            // = 310.
            if (newCapacity < size)
              newCapacity = size + 10;

            T[] newArray = new T[newCapacity];

            Array.Copy(_storage, newArray, _storage.Length);

            byte[] newHasValue = new byte[newCapacity];

            // Only the old length is copied; the new slots keep their default of 0, meaning null.
            Array.Copy(_hasValue, newHasValue, _storage.Length);

            _storage = newArray;
            _hasValue = newHasValue;
            _capacity = newCapacity;
          }
        }
        catch (System.OutOfMemoryException)
        {
          // Allocation failed before any field was replaced, so the old arrays are still intact
          // and MapToMemoryMappedFile copies them to disk.
          MapToMemoryMappedFile(size, increment);
        }
      }
      else
      {
        // In disk mode growing means rebuilding the mapping with a larger size over the same file.
        MapToMemoryMappedFile(size, increment);
      }
    }
    #endregion

    #region public overrides
    /// <summary>
    /// Gets the ordinal.
    /// </summary>
    /// <value></value>
    public override int Ordinal
    {
      get {
        return _ordinal; }
      internal set {
        _ordinal = value; }
    }

    /// <summary>
    /// Gets the type of the data.
    /// </summary>
    /// <value></value>
    public override Type DataType
    {
      get { return typeof(T); }
    }

    /// <summary>
    /// Gets or sets the name of the column.
    /// </summary>
    /// <value>The name of the column.</value>
    public override string ColumnName
    {
      get { return _columnName; }
      set { _columnName = value; }
    }

    /// <summary>
    /// Intializes the specified initial capacity.
    /// </summary>
    /// <param name="initialCapacity">The initial capacity.</param>
    /// <param name="ordinal">The ordinal.</param>
    /// <param name="table">The table.</param>
    public override void Intialize(int initialCapacity, int ordinal, SpatialDataTable table)
    {
      // Allocates both arrays at the initial capacity; if that fails the column starts directly in
      // disk mode with no rows to copy.
      try
      {
        _capacity = initialCapacity;
        _storage = new T[_capacity];
        _hasValue = new byte[_capacity];
        _ordinal = ordinal;
        _table = table;
      }
      catch (OutOfMemoryException)
      {
        MapToMemoryMappedFile(initialCapacity, ordinal, table);
      }
    }

    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <param name="i">The i.</param>
    /// <returns></returns>
    public override object GetData(int i)
    {
      // Returns the boxed value, or null for a row that was never set or was cleared.
      if (!_isInMemoryMappedDisk)
      {
        if (_hasValue[i] > 0)
        {
          return this._storage[i];
        }
        else
          return null;
      }
      else
      {
        int start = i * (this.DataSize + 1);
        byte[] isDataNotNull = new byte[1] { 0 };
        this.GetCurrentFileMapping((uint)start);
        System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), isDataNotNull, 0, 1);
        if (isDataNotNull[0] > 0)
        {
          byte[] data = new byte[DataSize];
          start++;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data, 0, DataSize);
          return FromByteArray(data);
        }
        else
          return null;
      }
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="i">The i.</param>
    /// <param name="data">The data.</param>
    public override void SetData(int i, object data)
    {
      // Stores a boxed value, or null to clear the row.
      if (!_isInMemoryMappedDisk)
      {
        if (data != null)
        {
          try
          {
            // The direct unboxing cast needs an exact type match; a boxed int sent to a double
            // column throws here.
            this[i] = (T)data;
          }
          catch
          {
            // Fallback conversion: the boxed int 5 becomes 5.0 for a double column.
            this[i] = (T)System.Convert.ChangeType(data, typeof(T));
          }
        }
        else
        {
          // Only the flag is cleared; the old value stays in _storage but is no longer reported.
          _hasValue[i] = 0;
        }
      }
      else
      {
        byte[] isDataNotNull = new byte[1];
        int start = i * (this.DataSize + 1);
        // A null writes just the flag byte 0, leaving the old value bytes in place.
        if (data == null)
        {
          isDataNotNull[0] = 0;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
        }
        else
        {
          // Here the object is cast straight to T, with no ChangeType conversion.
          byte[] newData = this.ToByteArray((T)data);
          isDataNotNull[0] = 1;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
          start++;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(newData, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), newData.Length);
        }
      }
    }

    /// <summary>
    /// Determines whether the specified i is null.
    /// </summary>
    /// <param name="i">The i.</param>
    /// <returns>
    /// 	<c>true</c> if the specified i is null; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsNull(int i)
    {
      // A row is null when its flag byte is 0, in either mode.
      if (!_isInMemoryMappedDisk)
      {
        return this._hasValue[i] == 0;
      }
      else
      {
        byte[] isDataNotNull = new byte[1] { 0 };
        int start = i * (this.DataSize + 1);
        this.GetCurrentFileMapping((uint)start);
        System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), isDataNotNull, 0, 1);
        return isDataNotNull[0] == 0;
      }
    }

    /// <summary>
    /// True when rows i and j hold the same value, or are both null.
    /// </summary>
    public override bool CompareWithPreviousRow(int i, int j)
    {
      // If either row is null they match only when both are null; 5 against null gives false, and
      // null against null gives true.
      if (IsNull(i) || IsNull(j))
        return IsNull(i) == IsNull(j);
      // Both values are boxed and compared with Equals, so 2.0 against 2.0 matches.
      return GetData(i).Equals(GetData(j));
    }

    /// <summary>
    /// Copies the last row data.
    /// </summary>
    /// <param name="row">The row.</param>
    public override void CopyFromPreviousRow(int row)
    {
      // Copies row - 1 into row, so row must be at least 1.
      if (!_isInMemoryMappedDisk)
      {
        this._storage[row] = this._storage[row - 1];
        this._hasValue[row] = this._hasValue[row - 1];
      }
      else
      {
        int start = (row - 1) * (this.DataSize + 1);
        byte[] isDataNotNull = new byte[1] { 0 };
        byte[] data = new byte[DataSize];
        this.GetCurrentFileMapping((uint)start);
        System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), isDataNotNull, 0, 1);
        // The value is read only when the source holds one; otherwise data stays zero and only the
        // flag 0 is written below.
        if (isDataNotNull[0] > 0)
        {
          start++;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data, 0, DataSize);
        }
        start = row * (this.DataSize + 1);
        this.GetCurrentFileMapping((uint)start);
        System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
        if (isDataNotNull[0] > 0)
        {
          start++;
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);
        }
      }
    }
    /// <summary>
    /// Copies the specified column base.
    /// </summary>
    /// <param name="columnBase">The column base.</param>
    internal override void CopyFrom(SpatialColumnBase columnBase)
    {
      // columnBase must be a SpatialColumn<T>; in memory mode its arrays are copied whole, so this
      // column's arrays must be at least as long.
      if (!_isInMemoryMappedDisk)
      {
        ((SpatialColumn<T>)columnBase)._storage.CopyTo(this._storage, 0);
        ((SpatialColumn<T>)columnBase)._hasValue.CopyTo(this._hasValue, 0);
      }
      else
      {
        // In disk mode the source is read through IsNull and its indexer, so it may itself be in
        // either mode; RowCount rows of this table are copied.
        byte[] isDataNotNull = new byte[1];
        for (int i = 0; i < this._table.RowCount; i++)
        {
          isDataNotNull[0] = 0;
          bool isNull = columnBase.IsNull(i);
          if (!isNull)
          {
            isDataNotNull[0] = 1;
          }
          int start = i * (this.DataSize + 1);
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
          if (isDataNotNull[0] != 0)
          {
            byte[] data = this.ToByteArray(((SpatialColumn<T>)columnBase)[i]);
            start++;
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);

          }
        }
      }
    }
    /// <summary>
    /// Copies the specified column base.
    /// </summary>
    /// <param name="columnBase">The column base.</param>
    /// <param name="newOrder">The new order.</param>
    internal override void CopyFrom(SpatialColumnBase columnBase, SpatialRow[] newOrder)
    {
      // Row i of this column takes the source row newOrder[i].RowIndex, reordering or selecting
      // rows.
      if (!_isInMemoryMappedDisk)
      {
        T[] tempStorage = ((SpatialColumn<T>)columnBase)._storage;
        byte[] tempHasValue = ((SpatialColumn<T>)columnBase)._hasValue;
        // Loops over newOrder, so this column needs capacity for newOrder.Length rows.
        for (int i = 0; i < newOrder.Length; i++)
        {
          this._storage[i] = tempStorage[newOrder[i].RowIndex];
          this._hasValue[i] = tempHasValue[newOrder[i].RowIndex];
        }
      }
      else
      {
        byte[] isDataNotNull = new byte[1];
        // This branch loops over this table's RowCount rows rather than newOrder.Length.
        for (int i = 0; i < this._table.RowCount; i++)
        {
          isDataNotNull[0] = 0;
          bool isNull = columnBase.IsNull(newOrder[i].RowIndex);
          if (!isNull)
          {
            isDataNotNull[0] = 1;
          }
          // In disk mode the record is written at row i, as in the in-memory branch.
          int start = i * (this.DataSize + 1);
          this.GetCurrentFileMapping((uint)start);
          System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
          if (isDataNotNull[0] != 0)
          {
            byte[] data = this.ToByteArray(((SpatialColumn<T>)columnBase)[newOrder[i].RowIndex]);
            start++;
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);
          }
        }
      }

    }

    /// <summary>
    /// Releases the resources used on the disk or in the memory.
    /// </summary>
    public override void Dispose()
    {
      // Frees the column's storage; base.Dispose runs even if the unmapping or deletion throws.
      try
      {
        if (this._isInMemoryMappedDisk)
        {
          // The view must be unmapped and the mapping handle closed before File.Delete can remove
          // the temporary file.
          MemoryMappedFileWin32API.UnmapViewOfFile(this._fileMapping);
          MemoryMappedFileWin32API.CloseHandle(_fileMappingObject);
          this._fileMapping = System.IntPtr.Zero;
          System.IO.File.Delete(this._memoryMappedFile);
        }

        this._storage = null;
        this._hasValue = null;
        // Stops the finalizer from calling Dispose again.
        System.GC.SuppressFinalize(this);
      }
      finally
      {
        base.Dispose();
      }
    }
    #endregion

    #region private members
    /// <summary>
    /// Disk setup used when Intialize could not allocate arrays; there are no existing rows to
    /// move.
    /// </summary>
    void MapToMemoryMappedFile(int initialCapacity, int ordinal, SpatialDataTable table)
    {
      _capacity = initialCapacity;
      _ordinal = ordinal;
      _table = table;
      this._storage = null;
      this._hasValue = null;
      // The file is created before the flag is set so CreateMemoryMappedFile takes its new-file
      // branch.
      CreateMemoryMappedFile(initialCapacity);
      this._isInMemoryMappedDisk = true;
    }
    /// <summary>
    /// Moves the column to disk or grows an existing mapping; nothing happens unless _capacity &lt;
    /// size.
    /// </summary>
    void MapToMemoryMappedFile(int size, float increment)
    {

      if (increment == 0)
        increment = 0.1F;

      if (_capacity < size)
      {
        int newCapacity;
        // With arrays present growth matches EnsureCapacity; in disk mode it is based on
        // _capacity, so 220 with rate 0.1 becomes 242.
        if (this._storage != null)
          newCapacity = _storage.Length == 0 ? 20 : System.Convert.ToInt32(_storage.Length * increment) + _storage.Length;
        else
          newCapacity = System.Convert.ToInt32(_capacity * increment) + _capacity;

        if (newCapacity < size)
          newCapacity = size + 10;

        // Called before the flag changes, so a column coming from memory gets a new temporary
        // file, while one already on disk has its mapping rebuilt larger.
        CreateMemoryMappedFile(newCapacity);
        this._isInMemoryMappedDisk = true;
        _capacity = newCapacity;
        // Arrays exist only when coming from memory mode; their rows are written to the file, then
        // released.
        if (this._hasValue != null && this._storage != null)
        {
          // Copies every row flag and value, including the stored value of null rows.
          for (int i = 0; i < this._table.Rows.Count; i++)
          {
            int start = i * (this.DataSize + 1);
            byte[] isDataNotNull = new byte[1];
            isDataNotNull[0] = this._hasValue[i];
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(isDataNotNull, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), 1);
            byte[] data = this.ToByteArray(this._storage[i]);
            start++;
            this.GetCurrentFileMapping((uint)start);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, new IntPtr(this._fileMapping.ToInt64() + start - _currentfileViewBeginning), data.Length);

          }

          this._storage = null;
          this._hasValue = null;
        }
      }
    }


    /// <summary>
    /// Creates or rebuilds the file mapping sized for maxSize rows; 220 double rows give 220 * 9 =
    /// 1980 bytes.
    /// </summary>
    void CreateMemoryMappedFile(int maxSize)
    {

      Int64 sizeOnDisk = maxSize * (this.DataSize + 1);
      if (!_isInMemoryMappedDisk)
      {
        // First use: a new temporary file name is obtained for the mapping.
        _memoryMappedFile = Path.GetTempFileName();
        CreateFileMapping(sizeOnDisk);
      }
      else
      {
        // The old view and mapping handle are released before the mapping is recreated with the
        // new size over the same file.
        MemoryMappedFileWin32API.UnmapViewOfFile(this._fileMapping);
        MemoryMappedFileWin32API.CloseHandle(_fileMappingObject);
        this._fileMapping = System.IntPtr.Zero;
        CreateFileMapping(sizeOnDisk);
      }
    }
    /// <summary>
    /// Opens the file, creates a read-write mapping of sizeOnDisk bytes and maps the first view.
    /// </summary>
    void CreateFileMapping(Int64 sizeOnDisk)
    {
      // Share mode 0 gives this handle exclusive access while it is open.
      IntPtr fileObject = MemoryMappedFileWin32API.CreateFile(_memoryMappedFile, (MemoryMappedFileWin32API.GENERIC_READ | MemoryMappedFileWin32API.GENERIC_WRITE), 0, IntPtr.Zero, OpenAlways, 0, IntPtr.Zero);
      // CreateFile returns -1 (INVALID_HANDLE_VALUE) on failure, which is turned into an
      // exception.
      if (fileObject == new IntPtr(-1))
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
      // The 64-bit size is passed as separate high and low 32-bit halves, and the mapping extends
      // the file to that size.
      _fileMappingObject = MemoryMappedFileWin32API.CreateFileMapping(fileObject, IntPtr.Zero, MemoryMappedFileWin32API.PAGE_READWRITE, (Int32)(sizeOnDisk >> 32 & 0xFFFFFFFF), (Int32)(sizeOnDisk & 0xFFFFFFFF), null);
      // The file handle can be closed here; the mapping object keeps its own reference to the
      // file.
      MemoryMappedFileWin32API.CloseHandle(fileObject);

      if (_fileMappingObject == System.IntPtr.Zero)
        System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());


      // Maps the initial view starting at offset 0.
      this.GetCurrentFileMapping(0);
    }
    /// <summary>
    /// Makes sure the current view covers the record at viewAtByte, remapping a new view when it
    /// does not.
    /// </summary>
    void GetCurrentFileMapping(uint viewAtByte)
    {
      // Fast path: the offset is past the view start and a full record fits before the view end,
      // or the view runs to the end of the mapping.
      if (viewAtByte > this._currentfileViewBeginning && ((viewAtByte + this.DataSize + 1) < this._currentFileViewSize || this._currentFileViewSize == 0))
        return;
      // Offset 0 is already covered when a view starting at 0 is mapped.
      if (viewAtByte == 0 && this._currentfileViewBeginning == 0 && this._fileMapping != System.IntPtr.Zero)
        return;
      // Views must start on an allocation-granularity boundary; with a granularity of 65536,
      // offset 200000 rounds down to 196608.
      uint fileViewBeginning = viewAtByte / this.GetGranularity() * this.GetGranularity();
      // Stepping back one unit (196608 to 131072) leaves room before the offset; an offset in the
      // first unit keeps start 0.
      fileViewBeginning = fileViewBeginning != 0 ? fileViewBeginning - this.GetGranularity() : fileViewBeginning;
      uint fileViewSize = this.GetGranularity() * this._numberOfGranularityToFetch;
      // A view reaching past the data end is given size 0, which maps from the start to the end of
      // the mapping.
      if (((fileViewBeginning + fileViewSize) > (_capacity * (DataSize + 1))))
      {
        fileViewSize = 0;
      }
      // Only one view is kept; the old one is unmapped first.
      if (this._fileMapping != System.IntPtr.Zero)
      {
        MemoryMappedFileWin32API.UnmapViewOfFile(this._fileMapping);
        this._fileMapping = System.IntPtr.Zero;
      }
      this._fileMapping = MemoryMappedFileWin32API.MapViewOfFile(this._fileMappingObject, FileMapAccess, (Int32)(fileViewBeginning & 0xFFFFFFFF00000000), (Int32)fileViewBeginning & -1, (Int32)fileViewSize);
      if (this._fileMapping == System.IntPtr.Zero)
      {
        // On failure the view is shrunk by halving the unit count (240, 120, 60, and so on) and
        // retried; at one unit the Win32 error is thrown.
        if (this._numberOfGranularityToFetch == 1)
        {
          System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
          return;
        }
        else
        {
          this._numberOfGranularityToFetch = this._numberOfGranularityToFetch / 2;
          this.GetCurrentFileMapping(viewAtByte);
          return;
        }
      }
      // The view bounds are recorded only after a successful map.
      this._currentfileViewBeginning = fileViewBeginning;
      this._currentFileViewSize = fileViewSize;
    }
    /// <summary>
    /// Queries GetSystemInfo once and caches the allocation granularity.
    /// </summary>
    uint GetGranularity()
    {
      if (this._allocationGranularity == 0)
      {

        MemoryMappedFileWin32API.SystemInfo systemInfo = new MemoryMappedFileWin32API.SystemInfo();
        MemoryMappedFileWin32API.GetSystemInfo(ref systemInfo);
        this._allocationGranularity = systemInfo.dwAllocationGranularity;
      }
      return this._allocationGranularity;
    }
    private int DataSize
    {
      get
      {
        // Byte width of one value on disk; a DateTime is stored as its Int64 ToBinary form, and
        // any type not listed throws, so disk mode only works for these types.
        if (this.DataType == typeof(System.Double))
          return sizeof(System.Double);
        else if (this.DataType == typeof(System.Int32))
          return sizeof(System.Int32);
        else if (this.DataType == typeof(System.Single))
          return sizeof(System.Single);
        else if (this.DataType == typeof(System.Int64))
          return sizeof(System.Int64);
        else if (this.DataType == typeof(System.DateTime))
          return sizeof(System.Int64);
        else if (this.DataType == typeof(System.Guid))
          return 16;
        else if (this.DataType == typeof(bool))
          return 1;
        else if (this.DataType == typeof(Int16))
          return 2;
        else throw new Exception("not supported");
      }
    }
    /// <summary>
    /// Rebuilds a value from the bytes written by ToByteArray, using BitConverter in machine byte
    /// order and DateTime.FromBinary for dates.
    /// </summary>
    T FromByteArray(byte[] t)
    {
      if (this.DataType == typeof(System.Double))
        return (T)(object)System.BitConverter.ToDouble(t, 0);
      else if (this.DataType == typeof(System.Int32))
        return (T)(object)System.BitConverter.ToInt32(t, 0);
      else if (this.DataType == typeof(System.Single))
        return (T)(object)System.BitConverter.ToSingle(t, 0);
      else if (this.DataType == typeof(System.String))
        return (T)(object)System.BitConverter.ToString(t, 0);
      else if (this.DataType == typeof(System.Int64))
        return (T)(object)System.BitConverter.ToInt64(t, 0);
      else if (this.DataType == typeof(System.DateTime))
        return (T)(object)System.DateTime.FromBinary(System.BitConverter.ToInt64(t, 0));
      else if (this.DataType == typeof(System.Guid))
        return (T)(object)new Guid(t);
      else if (this.DataType == typeof(System.Byte[]))
        return (T)(object)t;
      else if (this.DataType == typeof(bool))
        return (T)(object)System.BitConverter.ToBoolean(t, 0);
      else if (this.DataType == typeof(Int16))
        return (T)(object)System.BitConverter.ToInt16(t, 0);
      else throw new Exception("not supported");
    }
    /// <summary>
    /// Encodes a value into the bytes stored after the flag byte; the array length must equal
    /// DataSize for the record layout to hold.
    /// </summary>
    byte[] ToByteArray(T value)
    {
      if (this.DataType == typeof(System.Double))
        return System.BitConverter.GetBytes((System.Double)(object)value);
      else if (this.DataType == typeof(System.Int32))
        return System.BitConverter.GetBytes((System.Int32)(object)value);
      else if (this.DataType == typeof(System.Single))
        return System.BitConverter.GetBytes((System.Single)(object)value);
      else if (this.DataType == typeof(System.Int64))
        return System.BitConverter.GetBytes((System.Int64)(object)value);
      else if (this.DataType == typeof(System.DateTime))
        return System.BitConverter.GetBytes(((System.DateTime)(object)value).ToBinary());
      else if (this.DataType == typeof(System.Guid))
        return ((System.Guid)(object)value).ToByteArray();
      else if (this.DataType == typeof(System.Byte[]))
        return (byte[])(object)value;
      else if (this.DataType == typeof(System.Boolean))
        return System.BitConverter.GetBytes((System.Boolean)(object)value);
      else if (this.DataType == typeof(System.Int16))
        return System.BitConverter.GetBytes((System.Int16)(object)value);
      else
        throw new Exception("Can not handle out of memory exception, not supported.");
    }

    #endregion

    #region destructor
    /// <summary>
    /// Calls Dispose so the mapping is released and the temporary file deleted even if Dispose was
    /// never called.
    /// </summary>
    ~SpatialColumn()
    {
      this.Dispose();
    }
    #endregion

  }
}
