/*
 * Wraps a fixed value as an expression. It ignores the rows it visits, is never null and treats
 * every pair of rows as equal, so it can stand wherever an IExpression<T> is needed without
 * carrying any row state.
 */
using System;

namespace RallaRia.GISGeneral
{
    public class ConstantExpression<T> : IExpression<T>
    {
        private T _constantValue;
        private string _name;

        public ConstantExpression(T constantValue)
        {
            _constantValue = constantValue;
        }
        #region IExpression<T> Members

        public T Value
        {
            get { return _constantValue; }
        }

        #endregion

        #region IExpression Members

        public object ObjectValue
        {
            get { return _constantValue; }
        }

        public string Name
        {
            // No default is made here; the name stays null until it is set.
            get { return _name; }
            set { _name = value; }
        }

        public Type DataType
        {
            get { 
                return typeof(T); 
            }
        }

        public void VisitRow(SpatialRow dataRow)
        {
        }

        public void Reset()
        {
        }
        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // The value does not depend on the row, so any two rows count as equal and compare as
            // 0.
            return true;
        }
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            return 0;
        }
        public bool IsNull
        {
            get { return false; }
        }
        #endregion
    }
}
