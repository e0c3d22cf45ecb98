/*
 * Averages a typed expression over visited rows. VisitRow reads the argument's value for each row,
 * adds it to a running total through the calculator type C and counts it. Value divides the total
 * by that count on each read. Reset must be called between groups so the count and the null flag
 * start over. The row comparison methods instead read this aggregate's already computed column
 * from the rows by its Name.
 */
using System;

namespace RallaRia.GISGeneral
{
    public class Avg<T, C> : IAggregate, IExpression<T> where T : IComparable where C : ICalculator<T>, new()
    {
        private IExpression<T> _argument;
        private int _rowCount;
        private T _value;
        private string _name;
        /// <summary>
        /// The calculator supplies Add and DivideCount for T, so this class works for any T that
        /// has a matching calculator.
        /// </summary>
        private C _calculator = new C();
        /// <summary>
        /// Stays true until a row with a non-null argument is seen; ObjectValue returns null while
        /// it holds.
        /// </summary>
        private bool _isNull = true;

        public Avg(IExpression<T> argument)
        {
            _argument = argument;
        }

        #region IExpression<T> Members

        public T Value
        {
            get
            {
                // With no counted rows there is nothing to divide by, so the raw total is
                // returned. Example: values 2, 4 and 9 give a total of 15 and a count of 3, so
                // Value asks the calculator for 15 divided by 3.
                if (_rowCount != 0)
                {
                    return _calculator.DivideCount(_value, _rowCount);
                }
                return _value;
            }
        }

        #endregion

        #region IExpression Members

        public void VisitRow(SpatialRow dataRow)
        {
            _argument.VisitRow(dataRow);
            if (!_argument.IsNull)
            {
                // Rows with no value are not counted; the first value seeds the running total.
                _value = _isNull ? _argument.Value : _calculator.Add(_value, _argument.Value);
                _rowCount++;
                _isNull = false;
            }
        }

        /// <summary>
        /// Clears the count and the null flag; the next value visited seeds the running total.
        /// </summary>
        public void Reset()
        {
            // Resets the argument too, so a nested expression starts the new group together with
            // this one.
            _argument.Reset();
            _isNull = true;
            _rowCount = 0;
        }

        /// <summary>
        /// The default "avg" name is made when the name is null or empty.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _name = "avg" + _argument.Name;
                }
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public Type DataType
        {
            get { return _argument.DataType; }
        }
        public object ObjectValue
        {
            get
            {
                if (_isNull) return null;
                return Value;
            }
        }
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // Reads this aggregate's own result column, so both rows must already hold a value
            // under Name.
            T firstValue = firstRow.GetTypedValue<T>(Name);
            T secondValue = secondRow.GetTypedValue<T>(Name);
            return firstValue.Equals(secondValue);
        }
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            T firstValue = firstRow.GetTypedValue<T>(Name);
            T second = secondRow.GetTypedValue<T>(Name);
            return firstValue.CompareTo(second);
        }
        public bool IsNull
        {
            get { return _isNull; }
        }
        #endregion
    }
}
