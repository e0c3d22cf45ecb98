/*
 * Describes UPDATE-style changes to spatial rows. Each IColumnUpdate names a column and yields a
 * value for a given row: either a fixed constant or an expression evaluated on that row.
 * SpatialTableUpdate applies its list of updates to rows that pass its Where filter. Updates run
 * in list order and write straight into the row, so a calculated update later in the list reads
 * columns already changed by earlier ones.
 */
namespace RallaRia.GISGeneral
{
    using System.Collections.Generic;



    public class ColumnValueUpdate<T> : IColumnUpdate
    {        
        private string _columnName;
        private T _newValue;

        public ColumnValueUpdate(string columnName, T newValue)
        {
            _columnName = columnName;
            _newValue = newValue;
        }

        public T NewValue
        {
            get { return _newValue; }
            set { _newValue = value; }
        }


        #region IColumnUpdate Members

        public object GetObjectNewValue(SpatialRow dataRow)
        {
            return _newValue;
        }

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        #endregion
    }

    public class CalculatedValueUpdate<T> : IColumnUpdate
    {
        private string _columnName;
        private IExpression<T> _newValue;

        public CalculatedValueUpdate(string columnName, IExpression<T> newValue)
        {
            _columnName = columnName;
            _newValue = newValue;
        }

        public IExpression<T> NewValue
        {
            get { return _newValue; }
            set { _newValue = value; }
        }


        #region IColumnUpdate Members

        public object GetObjectNewValue(SpatialRow dataRow)
        {
            // The expression visits the row first so that Value reflects that row.
            _newValue.VisitRow(dataRow);
            return _newValue.Value;
        }

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        #endregion
    }


    public class SpatialTableUpdate
    {
        private List<IColumnUpdate> _columnValues;
        private ISpatialFilter _filter;


        public void UpdateRow(SpatialRow dr)
        {
            // Where must be set before any call, because the filter is evaluated without a null
            // check. A row that fails the filter is left unchanged.
            if (_filter.Evaluate(dr))
            {
                foreach (IColumnUpdate column in SetColumns)
                {
                    dr[column.ColumnName] = column.GetObjectNewValue(dr);
                }
            }
        }
        public List<IColumnUpdate> SetColumns
        {
            get
            {
                // Created on first access, so callers can add updates without setting up the list.
                if (_columnValues == null)
                {
                    _columnValues = new List<IColumnUpdate>();
                }
                return _columnValues;
            }
        }

        public ISpatialFilter Where
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
            }
        }
    }
}
