/*
 * Keeps the largest value of a typed expression over the visited rows. The running value starts at
 * the calculator's MinValue. Each row with a non-null argument replaces it with the calculator's
 * Max of the two, and rows with a null argument are skipped. ObjectValue stays null until at least
 * one value is seen. Reset restores the start value and resets the argument.
 */
using System;
namespace RallaRia.GISGeneral
{    
    public class Max<T, C> : IAggregate, IExpression<T> where T : IComparable where C : ICalculator<T>, new()
    {
        
        #region Variables
        private T _value;
        private IExpression<T> _columnValue;
        private string _name;
        /// <summary>
        /// Taken from the argument once, in the constructor.
        /// </summary>
        private Type _dataType;
        private bool _isNull = true;
        private C _calculator = new C();
        #endregion

        public Max(IExpression<T> simpleValue)
        {

            _columnValue = simpleValue;
            // Starting from the smallest value lets the first Max call return the first row's
            // value.
            _value = _calculator.MinValue();
            _dataType = _columnValue.DataType;
        }

        #region IExpression<T> Members
        public T Value
        {
            get { return _value; }
        }
        #endregion

        #region IExpression Members

        public void VisitRow(SpatialRow dataRow)
        {
            _columnValue.VisitRow(dataRow);
            if (!_columnValue.IsNull)
            {
                // Example: values 3, 7 and 5 move the value from MinValue to 3, then to 7, and 5
                // leaves it at 7.
                _value = _calculator.Max(_value, _columnValue.Value);
                _isNull = false;
            }
        }

        public void Reset()
        {
            _columnValue.Reset();
            _value = _calculator.MinValue();
            _isNull = true;
        }
        public object ObjectValue
        {
            get
            {
                // Value still returns the MinValue start when no row had a value, so only
                // ObjectValue shows that case.
                if (_isNull) return null;
                return _value;
            }
        }
        public string Name
        {
            get
            {
                // A null or empty name gets the "Max_" default.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = "Max_" + _columnValue.Name;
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
            get { return _dataType; }
        }
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The rows are read by the name, which is the result column's name.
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
