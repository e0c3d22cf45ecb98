/*
 * Adds up a typed expression using the calculator type C and reports the total under a name built
 * from the argument's name. Reset sets the total to the calculator's zero and marks the result
 * null. ObjectValue returns null while that flag holds, whereas Value always returns the running
 * total. Equals and CompareRow read this aggregate's own column from the rows by Name.
 */
using System;

namespace RallaRia.GISGeneral
{
    public class Sum<T, C> : IAggregate, IExpression<T> 
        where  T:IComparable
        where C: ICalculator<T>, new()
    {
        #region private variables

        private IExpression<T> _argument;
        private T _sum;
        private string _name;
        /// <summary>
        /// Read from the argument once, in the constructor.
        /// </summary>
        private System.Type _dataType;
        private bool _isNull = true;
        private C _calculator = new C();

        #endregion

        public Sum(IExpression<T> argument)
        {

            _argument = argument;
            _dataType = argument.DataType;
        }

        #region IExpression<double> Members

        public T Value
        {
            get { return _sum; }
        }

        #endregion

        #region IExpression Members

        public void Reset()
        {
            _argument.Reset();
            // The calculator gives the starting total for T.
            _sum = _calculator.ZeroValue();
            _isNull = true;
        }

        public string Name
        {
            get
            {
                // The default name is made when the name is null or empty.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = "sum" + _argument.Name;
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
            // Reads the result column, so both rows must already carry a value under Name.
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
