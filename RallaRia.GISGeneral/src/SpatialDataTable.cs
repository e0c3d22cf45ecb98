using System;
using System.Collections.Generic;
using RallaRia.Exceptions;

namespace RallaRia.GISGeneral
{
  /// <summary>
  /// Column-based table: each column owns its own typed storage, and rows index into every column
  /// by the same position. Dispose releases any disk-backed column files.
  /// </summary>
  public class SpatialDataTable : IDisposable
  {
    private int _minimumCapacity;
    private SpatialRowCollection _rows;
    private SpatialColumnCollection _columns;
    private float _rowIncrementRate;
    private string _tableName;

    /// <summary>
    /// Initial per-column capacity comes from minimumCapacity; later growth is by RowIncrementRate,
    /// 10% by default.
    /// </summary>
    public SpatialDataTable(int minimumCapacity)
    {
      _minimumCapacity = minimumCapacity;
      _rows = new SpatialRowCollection(this);
      _columns = new SpatialColumnCollection(this);
      _rowIncrementRate = 0.1f;
    }
    public SpatialDataTable(string tableName, int minimumCapacity)
    {
      _tableName = tableName;
      _minimumCapacity = minimumCapacity;
      _rows = new SpatialRowCollection(this);
      _columns = new SpatialColumnCollection(this);
      _rowIncrementRate = 0.1f;
    }

    /// <summary>
    /// With no capacity given, each column starts with room for 200 rows.
    /// </summary>
    public SpatialDataTable(string tableName)
    {
      _tableName = tableName;
      _minimumCapacity = 200;
      _rows = new SpatialRowCollection(this);
      _columns = new SpatialColumnCollection(this);
      _rowIncrementRate = 0.1f;
    }

    public SpatialDataTable()
    {
      _minimumCapacity = 200;
      _rows = new SpatialRowCollection(this);
      _columns = new SpatialColumnCollection(this);
      _rowIncrementRate = 0.1f;
    }

    /// <summary>
    /// Gets or sets the array height growth rate as a percentage.
    /// </summary>
    /// <value>the array height growth rate as a percentage.</value>
    /// <remarks> When the array needs to expand this percentage will be used to determine the additional space needed for
    /// expansion. The optimal rate is 10% (0.1).</remarks>
    public float RowIncrementRate
    {
      get { return _rowIncrementRate; }
      set { _rowIncrementRate = value; }
    }

    /// <summary>
    /// Gets or sets the name of the table.
    /// </summary>
    /// <value>The name of the table.</value>
    public string TableName
    {
      get { return _tableName; }
      set { _tableName = value; }
    }

    /// <summary>
    /// Gets the spatial column collection contained in the instance of the class.
    /// </summary>
    /// <value>Spatial column collection.</value>
    public SpatialColumnCollection Columns
    {
      get { return _columns; }
    }

    /// <summary>
    /// Gets the spatial row collection contained in the instance of the class.
    /// </summary>
    /// <value>Spatial row collection.</value>
    public SpatialRowCollection Rows
    {
      get { return _rows; }
    }

    /// <summary>
    /// Gets the minimum capacity as specified in the constructor.
    /// </summary>
    /// <value>Minimum capacity.</value>
    public int MinimumCapacity
    {
      get { return _minimumCapacity; }
    }

    /// <summary>
    /// Gets System.Data.DataTable from the instance of the class.
    /// </summary>
    /// <value>System.Data.DataTable.</value>
    public System.Data.DataTable DataTable
    {
      get
      {
        // Builds a fresh System.Data.DataTable on every read, so each access copies all rows.
        System.Data.DataTable dataTable = new System.Data.DataTable();
        // Presizing to the current row count avoids repeated internal growth during the load
        // below.
        dataTable.MinimumCapacity = this.RowCount;
        foreach (SpatialColumnBase column in _columns)
        {
          dataTable.Columns.Add(column.ColumnName, column.DataType);
        }
        // BeginLoadData suspends notifications and constraint checks while rows are loaded;
        // EndLoadData must follow to restore them.
        dataTable.BeginLoadData();
        for (int i = 0; i < this.RowCount; i++)
        {
          // Passing true accepts changes, so the loaded rows come out Unchanged rather than Added.
          dataTable.LoadDataRow(this.GetRow(i), true);
        }
        dataTable.EndLoadData();
        return dataTable;
      }
    }

    /// <summary>
    /// Creates a new row.
    /// </summary>
    /// <returns>The new row.</returns>
    public SpatialRow NewRow()
    {
      return _rows.New();
    }

    /// <summary>
    /// Adds a column based on the column name and data type.
    /// </summary>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="dataType">Type of the data.</param>
    public void AddColumn(string columnName, Type dataType)
    {
      // An empty name is rejected the same way as null.
      if (columnName == null || columnName.Length == 0)
        ExceptionManager.Throw(new ArgumentNullException("columnName"));

      SpatialColumnBase column = _columns.Add(columnName, dataType);

      // The column's ordinal is looked up by name after adding, so it matches the column's
      // position in the collection.
      column.Intialize(_minimumCapacity, _columns.IndexOf(column.ColumnName), this);
    }

    /// <summary>
    /// Adds the column object to the collection.
    /// </summary>
    /// <param name="column">The column.</param>
    public void AddColumn(SpatialColumnBase column)
    {
      if (column == null || column.ColumnName == null || column.ColumnName.Length == 0)
        ExceptionManager.Throw(new ArgumentNullException("column"));

      _columns.Add(column);
      // The column object is initialized here, so any storage it held before is replaced with
      // minimumCapacity empty cells.
      column.Intialize(_minimumCapacity, _columns.IndexOf(column.ColumnName), this);
    }

    /// <summary>
    /// Gets the a row from the data table.
    /// </summary>
    /// <param name="row">The row index.</param>
    /// <returns></returns>
    public object[] GetRow(int row)
    {
      // Values come out in column-collection order; empty cells come back as null.
      object[] returnRow = new object[_columns.Count];
      int index = 0;
      foreach (SpatialColumnBase spatialColumn in _columns)
      {
        returnRow[index] = spatialColumn.GetData(row);
        index++;
      }
      return returnRow;
    }

    /// <summary>
    /// Gets the specific cell's data object.
    /// </summary>
    /// <param name="row">The row index.</param>
    /// <param name="col">The column index.</param>
    /// <returns>data object</returns>
    public object GetData(int row, int col)
    {
      return _columns[col].GetData(row);
    }

    /// <summary>
    /// Gets the specific cell's data object.
    /// </summary>
    /// <typeparam name="T">The data type.</typeparam>
    /// <param name="row">The row index.</param>
    /// <param name="col">The column index.</param>
    /// <returns>Data object.</returns>
    public T GetDataT<T>(int row, int col)
    {
      // The cast throws InvalidCastException if T differs from the column's element type.
      return ((SpatialColumnTemplateBase<T>)_columns[col])[row];
    }

    /// <summary>
    /// Loads the data row.
    /// </summary>
    /// <param name="row">The row.</param>
    public void LoadDataRow(object[] row)
    {
      this.Rows.Add(row);
    }

    /// <summary>
    /// Gets the row count.
    /// </summary>
    /// <value>The row count.</value>
    public int RowCount
    {
      get { return this.Rows.Count; }
    }

    /// <summary>
    /// Gets the column by its column name.
    /// </summary>
    /// <param name="name">The column name.</param>
    /// <returns>Spatial column object.</returns>
    public SpatialColumnBase GetColumn(string name)
    {
      return _columns[name];
    }

    /// <summary>
    /// Selects all the rows.
    /// </summary>
    /// <returns>Spatial row array</returns>
    public SpatialRow[] Select()
    {
      int rowCount = this.Rows.Count;
      SpatialRow[] selectedRows = new SpatialRow[rowCount];
      for (int j = 0; j < rowCount; j++)
      {
        selectedRows[j] = this.Rows[j];
      }

      return selectedRows;
    }

    /// <summary>
    /// Selects the specified rows based on the specified filters.
    /// </summary>
    /// <param name="filters">Filters.</param>
    /// <returns>Spatial row array.</returns>
    public SpatialRow[] Select(List<ISpatialFilter> filters)
    {
      List<SpatialRow> selectedRows = new List<SpatialRow>();
      // Filters are reset before the scan so any per-scan state from an earlier call does not
      // carry over.
      ResetFilters(filters);
      foreach (SpatialRow row in this.Rows)
      {
        if (SpatialDataTableHelper.IsInFilterList(filters, row))
        {
          selectedRows.Add(row);
        }
      }
      return selectedRows.ToArray();
    }

    /// <summary>
    /// Selects the specified rows based on the specified filters.
    /// </summary>
    /// <param name="filter">Filter.</param>
    /// <returns>Spatial row array.</returns>
    public SpatialRow[] Select(ISpatialFilter filter)
    {
      List<ISpatialFilter> filters = new List<ISpatialFilter>(1);
      filters.Add(filter);
      return this.Select(filters);
    }

    /// <summary>
    /// Selects the distinct and return a spatial data table.
    /// </summary>
    /// <param name="fieldList">The field list. For instance, "name, region"</param>
    /// <param name="rowFilter">The row filters.</param>
    /// <param name="groupBy">The group by filters.</param>
    /// <returns>Returns a spatial table.</returns>
    public SpatialDataTable SelectDistinct(string fieldList, List<ISpatialFilter> rowFilter, 
      List<ISpatialFilter> groupBy)
    {
      SpatialDataTableHelper helper = new SpatialDataTableHelper();
      return helper.SelectDistinct(this, fieldList, rowFilter, groupBy);
    }

    /// <summary>
    /// Begins the load data.
    /// </summary>
    public void BeginLoadData()
    {
    }

    /// <summary>
    /// Ends the load data.
    /// </summary>
    public void EndLoadData()
    {
    }

    /// <summary>
    /// Computes the specified expression.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <param name="filter">The filter.</param>
    /// <returns>Value of the expression.</returns>
    public object Compute(IExpression expression, ISpatialFilter filter)
    {
      // A null filter yields an empty list, which Compute treats as "all rows".
      List<ISpatialFilter> filters = new List<ISpatialFilter>(filter == null?0:1);
      if(filter != null)
        filters.Add(filter);

        return Compute(expression, filters);
    }

    /// <summary>
    /// Computes the specified expression.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <param name="filters">The filters.</param>
    /// <returns>Value of the expression.</returns>
    public object Compute(IExpression expression, List<ISpatialFilter> filters)
    {
      // The expression accumulates over the visited rows, so a reused expression object also
      // carries state from earlier calls.
      foreach (SpatialRow row in this.Rows)
      {
        // A null or empty filter list visits every row.
        if (filters == null || filters.Count == 0 || SpatialDataTableHelper.IsInFilterList(filters, row))
        {
          expression.VisitRow(row);
        }
      }

      return expression.ObjectValue;
    }

    /// <summary>
    /// Computes the specified expression.
    /// </summary>
    /// <param name="expression">The expression.</param>
    /// <param name="filters">The filters.</param>
    /// <returns>Value of the expression.</returns>
    public object Compute(string expression, List<ISpatialFilter> filters)
    {
      SpatialDataTableHelper helper = new SpatialDataTableHelper();
      List<IExpression> expressions = helper.GetExpression(this, expression);
      // Only the first parsed expression is evaluated; any others returned by the helper are
      // ignored.
      return Compute(expressions[0], filters);
    }

    /// <summary>
    /// Copies the specified table.
    /// </summary>
    /// <param name="table">The table.</param>
    public void Copy(SpatialDataTable table)
    {
      // Maps each source column position to the matching column position in this table by name, or
      // -1 if this table has no such column.
      int[] destColIndex = new int[table.Columns.Count];
      int columnCount = 0;
      foreach (SpatialColumnBase c in table.Columns)
      {
        destColIndex[columnCount] = -1;
        int oldColumnIndex = this.Columns.IndexOf(c.ColumnName);
        if (oldColumnIndex != -1)
        {
          destColIndex[columnCount] = oldColumnIndex;
        }
        columnCount++;
      }


      // When the source has no columns, no rows are appended.
      if (columnCount > 0)
      {
        foreach (SpatialRow row in table.Rows)
        {
          // Every source row appends a new row, even if no column names match; unmatched cells
          // stay empty.
          SpatialRow newRow = this.NewRow();
          for (int i = 0; i < table.Columns.Count; i++)
          {
            if (destColIndex[i] != -1)
              newRow[destColIndex[i]] = row[i];
          }
        }
      }
    }

    /// <summary>
    /// Transfers the rows to a spatial data table.
    /// </summary>
    /// <param name="rows">The rows.</param>
    /// <returns>Spatial data table</returns>
    public static SpatialDataTable TransferRows(SpatialRow[] rows)
    {
      // Requires at least one row, since the columns are taken from rows[0]; an empty array
      // throws.
      SpatialDataTable table = new SpatialDataTable(rows.Length);
      // The row count is set before the columns are copied, because the column copy reads the
      // table's row count.
      table.Rows.Count = rows.Length;
      foreach (SpatialColumnBase c in rows[0].Columns)
      {
        table.Columns.Add(c.ColumnName, c.DataType);
        // Copies values in the order of the given rows, so the new table holds exactly those rows,
        // renumbered from 0.
        table._columns[c.ColumnName].CopyFrom(c, rows);
      }
      return table;
    }
    /// <summary>
    /// Resets the filters.
    /// </summary>
    /// <param name="filters">The filters list.</param>
    public static void ResetFilters(List<ISpatialFilter> filters)
    {
      if (filters != null)
      {
        foreach (ISpatialFilter filter in filters)
        {
          if (filter != null)
          {
            filter.Reset();
          }
        }
      }
    }

    /// <summary>
    /// Increases the storage capacity.
    /// </summary>
    /// <param name="count">The count.</param>
    public void IncreaseCapacity(int count)
    {
      // Zero or a negative count leaves the capacity unchanged.
      if (count > 0)
        for (int i = 0; i < Columns.Count; i++)
        {
          Columns[i].EnsureCapacity(RowCount + count, RowIncrementRate);
        }
    }

    /// <summary>
    /// Increases the storage capacity.
    /// </summary>
    /// <param name="count">The count.</param>
    public void IncreaseCapacity(Int64 count)
    {
      // Adding count to RowCount is done in 64-bit arithmetic, so the sum cannot overflow before
      // the check.
      if (count > 0 && count + RowCount < Int32.MaxValue)
      {
        // Safe to narrow here, because count + RowCount is below Int32.MaxValue.
        Int32 c = System.Convert.ToInt32(count);
        for (int i = 0; i < Columns.Count; i++)
        {
          Columns[i].EnsureCapacity(RowCount + c, RowIncrementRate);
        }
      }
      else if (count + RowCount > Int32.MaxValue)
      {
        // A sum exactly equal to Int32.MaxValue matches neither branch and is silently ignored.
        throw new ArgumentOutOfRangeException("row count can not exceed" + Int32.MaxValue);
      }
    }
    #region IDisposable Members

    /// <summary>
    /// Releases the resources used on the disk or in the memory.
    /// </summary>
    public void Dispose()
    {
      // Each column releases its own memory or temp file; after this the table cannot be used.
      foreach (SpatialColumnBase c in this._columns)
      {
        c.Dispose();
      }

      _rows = null;
      _columns = null;
    }

    #endregion
  }
}
