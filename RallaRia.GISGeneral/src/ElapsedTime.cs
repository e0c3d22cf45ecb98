/*
 * Totals the time spanned by timestamped rows for each grouping Guid. VisitRow tracks the earliest
 * and latest date seen for each Guid in a dictionary, and Value adds up max minus min over every
 * group. The entry last updated is cached in _currentTime, so consecutive rows with the same Guid
 * skip the dictionary lookup. Rows with a null date are ignored and leave the result null. Reset
 * clears the groups before the next pass.
 */
using System;
using System.Collections.Generic;

namespace RallaRia.GISGeneral
{
    public class ElapsedTime : IExpression<TimeSpan>
    {
        private TimeSpan _timeSpan;
        private SimpleValue<DateTime> _dateTime;
        private SimpleValue<Guid> _guidColumn;

        private ElapsedTimeAttributes _currentTime;
        /// <summary>
        /// One min/max pair per grouping Guid; the total in Value is the sum over all entries.
        /// </summary>
        private Dictionary<Guid, ElapsedTimeAttributes> _elapsedTimeAttributes;
        private bool _isNull = true;
        private string _name = string.Empty;
        private DateTimeCalculator _dateTimeCalculator = new DateTimeCalculator();
        /// <summary>
        /// Guid of the last row with a non-null date; Guid.Empty before any such row has been seen.
        /// </summary>
        private Guid _previousGroupingColumn = Guid.Empty;

        public ElapsedTime(SimpleValue<DateTime> dateTimeColumn, SimpleValue<Guid> groupingColumn)
        {
            _dateTime = dateTimeColumn;
            _guidColumn = groupingColumn;
            _elapsedTimeAttributes = new Dictionary<Guid, ElapsedTimeAttributes>();
            _timeSpan = TimeSpan.Zero;
        }

        #region IExpression<TimeSpan> Members

        /// <summary>
        /// Recomputed on each read, so it reflects every row visited so far.
        /// </summary>
        public TimeSpan Value
        {
            get
            {
                UpdateTimeSpan();
                return _timeSpan;
            }
        }

        #endregion

        #region IExpression Members

        public object ObjectValue
        {
            get 
            {
                if (_isNull) return null;
                UpdateTimeSpan();
                return Value;
            }
        }

        public string Name
        {
            get
            { 
                // With no name set, the expression takes the date column's name.
                if(_name == string.Empty)
                {
                    return _dateTime.Name;
                }
                return _name; 
            }
            set { _name = value; }
        }

        public Type DataType
        {
            get { return typeof(TimeSpan); }
        }

        public void VisitRow(SpatialRow dataRow)
        {

            _dateTime.VisitRow(dataRow);
            
            _guidColumn.VisitRow(dataRow);
            if (_dateTime.IsNull == false)
            {
                // Either this is the first dated row, or its Guid matches the previous dated row,
                // in which case the cached _currentTime already belongs to this group.
                if (_currentTime == null ||
                    _previousGroupingColumn == _guidColumn.Value)
                {
                    if (_currentTime == null)
                    {
                        IntializeMinMaxTime();
                    }
                    _currentTime.MaxTime = _dateTimeCalculator.Max(_currentTime.MaxTime, _dateTime.Value);
                    _currentTime.MinTime = _dateTimeCalculator.Min(_currentTime.MinTime, _dateTime.Value);
                }
                else
                {
                    // A Guid seen earlier but not on the previous row reuses its stored pair, so a
                    // group split up by other groups still gets a single span.
                    if (_elapsedTimeAttributes.ContainsKey(_guidColumn.Value) == false)
                    {
                        IntializeMinMaxTime();
                    }
                    else
                    {
                        _currentTime = _elapsedTimeAttributes[_guidColumn.Value];
                    }
                    _currentTime.MaxTime = _dateTimeCalculator.Max(_currentTime.MaxTime, _dateTime.Value);
                    _currentTime.MinTime = _dateTimeCalculator.Min(_currentTime.MinTime, _dateTime.Value);
                }
                _previousGroupingColumn = _guidColumn.Value;
                _isNull = false;
            }
        }

        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            return _dateTime.CompareRow(firstRow, secondRow);
        }

        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            return _dateTime.Equals(firstRow, secondRow);
        }

        public void Reset()
        {
            _currentTime = null;
            _isNull = true;
            _timeSpan = TimeSpan.Zero;
            _elapsedTimeAttributes.Clear();
        }

        public bool IsNull
        {
            get { return _isNull; }
        }
        #endregion

        private void UpdateTimeSpan()
        {
            _timeSpan = TimeSpan.Zero;
            if (_elapsedTimeAttributes != null)
            {
                foreach (ElapsedTimeAttributes attr in _elapsedTimeAttributes.Values)
                {
                    // Entries still holding the sentinels from IntializeMinMaxTime have no dated
                    // row and add nothing.
                    if (attr.MaxTime != DateTime.MinValue &&
                        attr.MinTime != DateTime.MaxValue)
                    {
                        // Example: group A with 10:00 and 10:30 and group B with 11:00 and 11:20
                        // give 30 plus 20, a total of 50 minutes, not the 80 minutes from the
                        // first row to the last.
                        _timeSpan = _timeSpan + (attr.MaxTime - attr.MinTime);
                    } 
                }
            }
        }

         private void IntializeMinMaxTime()
         {
            _currentTime = new ElapsedTimeAttributes();
            // Inverted sentinels make the first Max and Min calls take the row's date for both
            // ends.
            _currentTime.MinTime = DateTime.MaxValue;
            _currentTime.MaxTime = DateTime.MinValue;
            // Dictionary.Add throws on a duplicate key. The callers reach this only when
            // _currentTime is null, which happens after construction or Reset while the dictionary
            // is empty, or for a Guid that is not yet a key.
            _elapsedTimeAttributes.Add(_guidColumn.Value, _currentTime);
         }

        #region Nested Types
        private class ElapsedTimeAttributes
        {
            public DateTime MinTime;
            public DateTime MaxTime;
        }
        #endregion

    }
}
