/*
 * Presents an expression of type T as type V. Row visits, resets, naming and the null state all
 * pass straight to the wrapped argument. Value runs the converter on the argument's current value
 * each time it is read. Because Name is the argument's name, Equals reads the source column and
 * casts it back to T.
 */
using System;

namespace RallaRia.GISGeneral
{
    public class TypeConvertor<T, V> : IExpression<V>
    {
        #region Member variables

        IExpression<T> _argument;
        Converter<T, V> _convertor;

        #endregion

        public TypeConvertor(IExpression<T> argument, Converter<T, V> converter)
        {
            _argument = argument;
            _convertor = converter;
        }

        #region IExpression<V> Members

        public V Value
        {
            // Nothing is cached, so the converter runs every time Value or ObjectValue is read.
            get { return _convertor(_argument.Value); }
        }

        public object ObjectValue
        {
            // Returns the converted value, so ObjectValue's type matches DataType; a null
            // argument stays null.
            get
            {
                if (_argument.IsNull) return null;
                return Value;
            }
        }

        public string Name
        {
            get { return _argument.Name; }
            // Setting the name renames the wrapped argument, since this class keeps no name of its
            // own.
            set { _argument.Name = value; }
        }

        public Type DataType
        {
            get { return typeof(V); }
        }

        public void VisitRow(SpatialRow dataRow)
        {
            _argument.VisitRow(dataRow);
        }

        public void Reset()
        {
            _argument.Reset();            
        }

        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            // Rows hold the unconverted values, so they are cast to T, not V.
            T firstValue = (T) firstRow[_argument.Name];
            T secondValue = (T) secondRow[_argument.Name];
            return firstValue.Equals(secondValue);
        }
        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            // Ordering is decided by the argument on the unconverted values.
            return _argument.CompareRow(firstRow, secondRow);
        }

        public bool IsNull
        {
            get { return _argument.IsNull; }
        }
        #endregion
    }
}
