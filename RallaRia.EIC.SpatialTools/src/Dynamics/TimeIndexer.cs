namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// Points into a data value's queue at the reading in force Time milliseconds after the
    /// time-shifter's oldest queued time; the data value moves it as values come and go.
    /// </summary>
    public class TimeIndexer
    {
        private readonly MultiVariableTimeShifter _parent;
        private readonly DataValue _dataValue;
        private int _currentIndex = -1;

        public TimeIndexer(MultiVariableTimeShifter parent, DataValue dataValue, int time)
        {
            _parent = parent;
            _dataValue = dataValue;
            Time = time;
        }

        /// <summary>Look-ahead in milliseconds.</summary>
        public int Time { get; set; }

        /// <summary>-1 when no reading is in force.</summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
        }

        public void SetCurrentIndex(int index)
        {
            _currentIndex = index;
        }

        public DataValueInstance CurrentValue
        {
            get { return GetValue(_currentIndex); }
        }

        public DataValueInstance NextValue
        {
            get { return _currentIndex < 0 ? null : GetValue(_currentIndex + 1); }
        }

        private DataValueInstance GetValue(int index)
        {
            if (index < 0 || index >= _dataValue.DataValueInstances.Count)
            {
                return null;
            }
            return _dataValue.DataValueInstances[index];
        }
    }
}
