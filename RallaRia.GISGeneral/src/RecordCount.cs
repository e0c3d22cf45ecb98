/*
 * Counts records for an argument expression and reports the count as a double, under a name built
 * from the argument's name. Reset clears the count and the null flag, and also resets the
 * argument. For grouping and sorting, any two rows count as equal.
 */
using System;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// Calculates the record count
    /// </summary>
    public class RecordCount<T> : IAggregate, IExpression
    {
        #region Member Variables
        /// <summary>
        /// Held as a double, and DataType reports double to match.
        /// </summary>
        private double _recordCount;
        private IExpression<T> _recordValue;
        private string _name;
        private bool _isNull = true;
        #endregion

        #region Constructor
        public RecordCount(IExpression<T> recordValue)
        {
            _recordValue = recordValue;
        }

        #endregion

        #region IExpression Members
        public void Reset()
        {
            _recordValue.Reset();
            _isNull = true;
            _recordCount = 0;
        }

        public object ObjectValue
        {
            get
            {
                // Null is returned while the flag that Reset sets is still true.
                if (_isNull) return null;
                return (double)_recordCount;
            }
        }

        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _name = "rowcount_" + _recordValue.Name;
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
            get { return typeof(double); }
        }

        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The count is not compared per row, so all rows match and compare as 0.
            return true;
        }

        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            return 0;
        }

        public bool IsNull
        {
            get { return _isNull; }
        }
        #endregion
    }
}
