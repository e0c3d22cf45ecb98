namespace RallaRia.GISGeneral
{
    using System;

    /// <summary>
    /// Redefine SimpleValue class which inherits IExpression.
    /// A class for getting data from a table column, without any change.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    public class SimpleValue<T> : IExpression<T>, ISimpleValue
        where T : System.IComparable
    {
        /// <summary>
        /// Gets the cell in the selected column in the table.
        /// </summary>
        private int _colIndex;

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the name of the selected column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets Type of the selected column.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Gets the Object value of the cell in the table in the selected column.
        /// </summary>
        private object _objectValue;

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        private T _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleValue{T}"/> class.
        /// Get single cell of spatial column collection.
        /// </summary>
        /// <param name="dc">Spatial data column.</param>
        public SimpleValue(SpatialColumnBase dc)
        {
            // The ordinal is captured once. If an earlier column is removed later, this index can
            // point at a different column.
            this._colIndex = dc.Ordinal;
            this._name = dc.ColumnName;
            this._dataType = dc.DataType;
        }

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        public T Value
        {
            get
            {
                return this._value;
            }
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }

        /// <summary>
        /// Get or sets properties of the name of the selected column.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                return this._objectValue;
            }
        }

        /// <summary>
        /// Reset the selected column.
        /// </summary>
        public void Reset()
        {
            // _value is not cleared, so after a null row Value still holds the last non-null
            // value. Callers must check IsNull first.
            this._objectValue = null;
            this._isNull = true;
        }

        public void VisitRow(SpatialRow dataRow)
        {
            this.Reset();
            if (!dataRow.IsNull(this._colIndex))
            {
                // T must equal the column's element type, or the typed read throws
                // InvalidCastException.
                this._value = dataRow.GetTypedValue<T>(this._colIndex);
                this._objectValue = this._value;
                this._isNull = false;
            }
            else
            {
                this._isNull = true;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.IsNull(this._colIndex);
            var s = secondRow.IsNull(this._colIndex);
            if (f || s)
            {
                // Two nulls count as equal. A null and a non-null never do.
                return f ? s : false;
            }

            var s1 = firstRow.GetTypedValue<T>(this._colIndex);
            var s2 = secondRow.GetTypedValue<T>(this._colIndex);
            return s1.Equals(s2);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.IsNull(this._colIndex);
            var s = secondRow.IsNull(this._colIndex);
            if (f || s)
            {
                // Nulls sort after every non-null value, and two nulls compare as equal.
                if (f && s)
                {
                    return 0;
                }

                if (f)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            var s1 = firstRow.GetTypedValue<T>(this._colIndex);
            var s2 = secondRow.GetTypedValue<T>(this._colIndex);
            // Non-null values are ordered by T's own CompareTo.
            return s1.CompareTo(s2);
        }
    }

    /// <summary>
    /// Redefine RecordCount class.
    /// A class for counting the number of grid points of selected Column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    public class RecordCount<T> : IAggregate, IExpression<T>
        where T : System.IComparable
    {
        /// <summary>
        /// Argument of Record Count.
        /// </summary>
        private IExpression<T> _argument;

        /// <summary>
        /// Sets the number of the selected column grid nodes.
        /// </summary>
        private long _recordCount;

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the name of the record count column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordCount{T}"/> class.
        /// Creates a record count with a given argument.
        /// </summary>
        /// <param name="argument">First Argument of Record Count.</param>
        public RecordCount(IExpression<T> argument)
        {
            this._argument = argument;
        }

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        public T Value
        {
            get
            {
                // This returns the argument's current value, not the count. The count is read
                // through ObjectValue.
                return this._argument.Value;
            }
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void VisitRow(SpatialRow dataRow)
        {
            // The first row visited after a reset starts the count again at zero.
            if (this._isNull)
            {
                this._recordCount = 0;
                this._isNull = false;
            }

            // Every visited row is counted, null or not. The argument itself is never visited
            // here.
            this._recordCount++;
        }

        /// <summary>
        /// Reset the current record count.
        /// </summary>
        public void Reset()
        {
            this._argument.Reset();
            // The count field is not cleared here. It restarts on the next VisitRow.
            this._isNull = true;
        }

        /// <summary>
        /// Gets or sets properties of the name of the selected column.
        /// </summary>
        public string Name
        {
            get
            {
                // A generated name is built when the name is null or empty, for example
                // "recordCount" followed by the argument's name.
                if (string.IsNullOrEmpty(this._name))
                {
                    this._name = "recordCount" + this._argument.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return typeof(long);
            }
        }

        /// <summary>
        /// Gets Object value of the cell in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                // The count is returned as a boxed long, which matches DataType.
                return this._recordCount;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are read through the column named after this expression, so its results
            // must already be stored in a column of that name with element type long.
            var f = firstRow.GetTypedValue<long>(this.Name);
            var s = secondRow.GetTypedValue<long>(this.Name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<long>(this.Name);
            var s = secondRow.GetTypedValue<long>(this.Name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }

    /// <summary>
    /// Redefine AbsoluteValue class which inherits IExpression.
    /// A class for getting the absolute value from a table column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    /// <typeparam name="C"> Calculator class type.</typeparam>
    public partial class AbsoluteValue<T, C> : ISimpleExpression, IExpression<T>
        where T : System.IComparable
        where C : ICalculator<T>, new()
    {
        /// <summary>
        /// First Argument of Absolute Value.
        /// </summary>
        private IExpression<T> _firstArgument;

        /// <summary>
        /// Gets a new calculator class object.
        /// </summary>
        private C _calculator = new C();

        /// <summary>
        /// Sets the value of the cell in the table in the selected column.
        /// </summary>
        private T _value;

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the name of the absolute value column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets Type of the absolute value of the selected column.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbsoluteValue{T, C}"/> class.
        /// Get absolute value of selected column.
        /// </summary>
        /// <param name="argument">Argument Operator.</param>
        public AbsoluteValue(IExpression<T> argument)
        {
            this._firstArgument = argument;
            // The result type is taken from the argument once, at construction.
            this._dataType = this._firstArgument.DataType;
        }

        /// <summary>
        /// Reset the selected column.
        /// </summary>
        public void Reset()
        {
            this._firstArgument.Reset();
            this._isNull = true;
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void VisitRow(SpatialRow dataRow)
        {
            // Only nullness is tracked here: the result is null exactly when the argument is.
            this._isNull = true;
            this._firstArgument.VisitRow(dataRow);
            if (!this._firstArgument.IsNull)
            {
                this._isNull = false;
            }
        }

        /// <summary>
        /// Gets or sets properties of the name of the absolute value column.
        /// </summary>
        public string Name
        {
            get
            {
                if (this._name == string.Empty)
                {
                    // The default name prefixes "abs" to the argument's name, for example
                    // "absdepth".
                    this._name = "abs" + this._firstArgument.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the absolute value of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                // A null result is reported as null rather than as a default value of T.
                if (!this._isNull)
                {
                    return this.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are compared by reading the stored result column under this name, with
            // element type T.
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }

    /// <summary>
    /// Redefine Sum class which inherits IAggregate.
    /// A class for calculating the sums by the adjacent nodes of the selected column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    /// <typeparam name="C"> Calculator class type.</typeparam>
    public class Sum<T, C> : IAggregate, IExpression<T>
        where T : System.IComparable
        where C : ICalculator<T>, new()
    {
        /// <summary>
        /// First Argument of Sum.
        /// </summary>
        private IExpression<T> _argument;

        /// <summary>
        /// Gets a new calculator class object.
        /// </summary>
        private C _calculator = new C();

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the value of the grid node.
        /// </summary>
        private T _value;

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="Sum{T, C}"/> class.
        /// Sum the column values.
        /// </summary>
        /// <param name="argument">First Argument of Sum.</param>
        public Sum(IExpression<T> argument)
        {
            this._argument = argument;
        }

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        public T Value
        {
            get
            {
                return this._value;
            }
        }

        /// <summary>
        /// Reset Sum.
        /// </summary>
        public void VisitRow(SpatialRow dataRow)
        {
            this._argument.VisitRow(dataRow);
            if (!this._argument.IsNull)
            {
                // The first value seeds the sum, so Reset needs no zero value.
                this._value = this._isNull ? this._argument.Value : this._calculator.Add(this._value, this._argument.Value);
                this._isNull = false;
            }
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void Reset()
        {
            // Resetting cascades to the argument, so a whole expression tree can be reset from its
            // root.
            this._argument.Reset();
            this._isNull = true;
        }

        /// <summary>
        /// Gets or sets properties of the name of the Sum column.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(this._name))
                {
                    // The default name prefixes "sum" to the argument's name, for example
                    // "sumdepth".
                    this._name = "sum" + this._argument.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the Sum column.
        /// </summary>
        public Type DataType
        {
            get
            {
                // The sum has the same type as its argument.
                return this._argument.DataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                // Before any non-null contribution, the sum reports null instead of a zero.
                if (!this._isNull)
                {
                    return this.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are read from the stored column named after this sum, typed as T.
            var f = firstRow.GetTypedValue<T>(this.Name);
            var s = secondRow.GetTypedValue<T>(this.Name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<T>(this.Name);
            var s = secondRow.GetTypedValue<T>(this.Name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }

    /// <summary>
    /// Redefine Addition class which inherits IExpression.
    /// A class for getting the sum by the adjacent nodes of the selected column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    /// <typeparam name="C"> Calculator class type.</typeparam>
    public partial class Addition<T, C> : ISimpleExpression, IExpression<T>
        where T : System.IComparable
        where C : ICalculator<T>, new()
    {
        /// <summary>
        /// First Argument of Addition.
        /// </summary>
        private IExpression<T> _firstArgument;

        /// <summary>
        /// Second Argument of Addition.
        /// </summary>
        private IExpression<T> _secondArgument;

        /// <summary>
        /// Gets a new calculator class object.
        /// </summary>
        private C _calculator = new C();

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        private T _value;

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the name of the addition column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets Type of the addition of the selected column.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="Addition{T, C}"/> class.
        /// Sum up two arguments.
        /// </summary>
        /// <param name="arg1">First Argument of Addition.</param>
        /// <param name="arg2">Second Argument of Addition.</param>
        public Addition(IExpression<T> arg1, IExpression<T> arg2)
        {
            this._firstArgument = arg1;
            this._secondArgument = arg2;
            // Both arguments must share T. The result type follows the first argument.
            this._dataType = this._firstArgument.DataType;
        }

        /// <summary>
        /// Reset the selected column.
        /// </summary>
        public void Reset()
        {
            this._firstArgument.Reset();
            this._secondArgument.Reset();
            this._isNull = true;
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void VisitRow(SpatialRow dataRow)
        {
            this._isNull = true;
            // Both arguments are visited on every row, even when the first is null, so each one
            // stays positioned on the current row.
            this._firstArgument.VisitRow(dataRow);
            this._secondArgument.VisitRow(dataRow);
            // The result is null if either operand is null.
            if (!this._firstArgument.IsNull && !this._secondArgument.IsNull)
            {
                this._isNull = false;
            }
        }

        /// <summary>
        /// Gets or sets properties of the name of the addition column.
        /// </summary>
        public string Name
        {
            get
            {
                if (this._name == string.Empty)
                {
                    // The default name joins the operand names with "+", for example "a+b".
                    this._name = this._firstArgument.Name + "+" + this._secondArgument.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the addition of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell of the addition in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                // A null result is returned as null, not as a default value of T.
                if (!this._isNull)
                {
                    return this.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are compared by reading the column named after this expression, typed as T.
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }

    /// <summary>
    /// Redefine Subtract class which inherits IExpression.
    /// A class for getting the difference by the adjacent nodes of the selected column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    /// <typeparam name="C"> Calculator class type.</typeparam>
    public partial class Subtract<T, C> : ISimpleExpression, IExpression<T>
        where T : System.IComparable
        where C : ICalculator<T>, new()
    {
        /// <summary>
        /// First Argument of Subtract.
        /// </summary>
        private IExpression<T> _firstArgument;

        /// <summary>
        /// Second Argument of Subtract.
        /// </summary>
        private IExpression<T> _secondArgument;

        /// <summary>
        /// Gets a new calculator class object.
        /// </summary>
        private C _calculator = new C();

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        private T _value;

        /// <summary>
        /// Gets the name of the subtract column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets Type of the subtract of the selected column.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="Subtract{T, C}"/> class.
        /// Gets the difference between two columns.
        /// </summary>
        /// <param name="arg1">First Argument of Subtract.</param>
        /// <param name="arg2">Second Argument of Subtract.</param>
        public Subtract(IExpression<T> arg1, IExpression<T> arg2)
        {
            this._firstArgument = arg1;
            this._secondArgument = arg2;
            // The result type follows the first argument.
            this._dataType = this._firstArgument.DataType;
        }

        /// <summary>
        /// Reset the selected column.
        /// </summary>
        public void Reset()
        {
            this._firstArgument.Reset();
            this._secondArgument.Reset();
            this._isNull = true;
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void VisitRow(SpatialRow dataRow)
        {
            this._isNull = true;
            // Both operands are visited on every row so they stay in step with the current row.
            this._firstArgument.VisitRow(dataRow);
            this._secondArgument.VisitRow(dataRow);
            // The result is null if either operand is null.
            if (!this._firstArgument.IsNull && !this._secondArgument.IsNull)
            {
                this._isNull = false;
            }
        }

        /// <summary>
        /// Gets or sets properties of the name of the subtract column.
        /// </summary>
        public string Name
        {
            get
            {
                if (this._name == string.Empty)
                {
                    // The default name joins the operands with "-", in operand order, for example
                    // "a-b".
                    this._name = this._firstArgument.Name + "-" + this._secondArgument.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the subtract of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell of the subtract in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                if (!this._isNull)
                {
                    return this.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are read from the stored result column under this name.
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }

    /// <summary>
    /// Redefine Multiplication class which inherits IExpression.
    /// A class for getting the product by the adjacent nodes of the selected column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    /// <typeparam name="C"> Calculator class type.</typeparam>
    public partial class Multiplication<T, C> : ISimpleExpression, IExpression<T>
        where T : System.IComparable
        where C : ICalculator<T>, new()
    {
        /// <summary>
        /// First Argument of Multiplication.
        /// </summary>
        private IExpression<T> _firstArgument;

        /// <summary>
        /// Second Argument of Multiplication.
        /// </summary>
        private IExpression<T> _secondArgument;

        /// <summary>
        /// Gets a new calculator class object.
        /// </summary>
        private C _calculator = new C();

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        private T _value;

        /// <summary>
        /// Gets the name of the multiplication column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets Type of the multiplication of the selected column.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Multiplication{T, C}"/> class.
        /// Get the product of two columns.
        /// </summary>
        /// <param name="arg1">First Argument of Multiplication.</param>
        /// <param name="arg2">Second Argument of Multiplication.</param>
        public Multiplication(IExpression<T> arg1, IExpression<T> arg2)
        {
            this._firstArgument = arg1;
            this._secondArgument = arg2;
            // The result type follows the first argument.
            this._dataType = this._firstArgument.DataType;
        }

        /// <summary>
        /// Reset the selected column.
        /// </summary>
        public void Reset()
        {
            this._firstArgument.Reset();
            this._secondArgument.Reset();
            this._isNull = true;
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void VisitRow(SpatialRow dataRow)
        {
            this._isNull = true;
            // Both operands are visited on every row, even when one is null.
            this._firstArgument.VisitRow(dataRow);
            this._secondArgument.VisitRow(dataRow);
            // The result is null if either operand is null.
            if (!this._firstArgument.IsNull && !this._secondArgument.IsNull)
            {
                this._isNull = false;
            }
        }

        /// <summary>
        /// Gets or sets properties of the name of the multiplication column.
        /// </summary>
        public string Name
        {
            get
            {
                if (this._name == string.Empty)
                {
                    // The default name joins the operands with "*", for example "a*b".
                    this._name = this._firstArgument.Name + "*" + this._secondArgument.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the multiplication of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell of the multiplication in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                if (!this._isNull)
                {
                    return this.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are read from the stored result column under this name.
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }

    /// <summary>
    /// Redefine Division class which inherits IExpression.
    /// A class for dividing by the adjacent nodes of the selected column.
    /// </summary>
    /// <typeparam name="T">IComparable type argument.</typeparam>
    /// <typeparam name="C"> Calculator class type.</typeparam>
    public partial class Division<T, C> : ISimpleExpression, IExpression<T>
        where T : System.IComparable
        where C : ICalculator<T>, new()
    {
        /// <summary>
        /// First Argument of Division.
        /// </summary>
        private IExpression<T> _numerator;

        /// <summary>
        /// Second Argument of Division.
        /// </summary>
        private IExpression<T> _denominator;

        /// <summary>
        /// Gets a new calculator class object.
        /// </summary>
        private C _calculator = new C();

        /// <summary>
        /// Gets the value of the cell in the table in the selected column.
        /// </summary>
        private T _value;

        /// <summary>
        /// Gets Null value.
        /// </summary>
        private bool _isNull = true;

        /// <summary>
        /// Gets the name of the division column.
        /// </summary>
        private string _name;

        /// <summary>
        /// Gets Type of the division of the selected column.
        /// </summary>
        private Type _dataType;

        /// <summary>
        /// Initializes a new instance of the <see cref="Division{T, C}"/> class.
        /// Divides by the adjacent nodes of the selected column.
        /// </summary>
        /// <param name="numerator">First Argument of Division.</param>
        /// <param name="denominator">Second Argument of Division.</param>
        public Division(IExpression<T> numerator, IExpression<T> denominator)
        {
            this._numerator = numerator;
            this._denominator = denominator;
            // The result type follows the numerator.
            this._dataType = this._numerator.DataType;
        }

        /// <summary>
        /// Reset the selected column.
        /// </summary>
        public void Reset()
        {
            this._isNull = true;
            this._numerator.Reset();
            this._denominator.Reset();
        }

        /// <summary>
        /// Pass the row count to VisitRow.
        /// </summary>
        /// <param name="dataRow">Spatial data row to visit.</param>
        public void VisitRow(SpatialRow dataRow)
        {
            this._isNull = true;
            // The numerator and the denominator are both visited on every row.
            this._numerator.VisitRow(dataRow);
            this._denominator.VisitRow(dataRow);
            // The result is null if either side is null. A zero denominator is not null here, so
            // the calculator's Divide decides the outcome: 0 for double, an exception for decimal
            // and short.
            if (!this._numerator.IsNull && !this._denominator.IsNull)
            {
                this._isNull = false;
            }
        }

        /// <summary>
        /// Gets or sets properties of the name of the division column.
        /// </summary>
        public string Name
        {
            get
            {
                if (this._name == string.Empty)
                {
                    // The default name is numerator "/" denominator, for example "a/b".
                    this._name = this._numerator.Name + "/" + this._denominator.Name;
                }

                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets properties of the Type of the division of the selected column.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
        }

        /// <summary>
        /// Gets Object value of the cell of the division in the table in the selected column.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                if (!this._isNull)
                {
                    return this.Value;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares rows in a table.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>If rows are equal, true; otherwise, false.</returns>
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are read from the stored result column under this name, typed as T.
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.Equals(s);
        }

        /// <summary>
        /// Gets the result of compare rows use IComparable interface.
        /// </summary>
        /// <param name="firstRow">First Row to compare.</param>
        /// <param name="secondRow">Second Row to compare first row with.</param>
        /// <returns>The result of compare rows, use IComparable interface.</returns>
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            var f = firstRow.GetTypedValue<T>(this._name);
            var s = secondRow.GetTypedValue<T>(this._name);
            return f.CompareTo(s);
        }

        /// <summary>
        /// Returns true if the value of the cell selected in the selected column is null.
        /// </summary>
        /// <returns>If null true, else - false.</returns>
        public bool IsNull
        {
            get
            {
                return this._isNull;
            }
        }
    }
}
