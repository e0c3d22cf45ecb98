using System;
using System.Collections;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.Dynamics 
{
	/// <summary>
	/// MultiVariableTimeShifter will take time shifts based on filters and only
	/// pass out times which are valid for all data type values at that time.
	/// </summary>
	/// <example>
	/// DataValue[] dvs = new DataValue[val.Length];
	///
	/// MultiVariableTimeShifter mvts = new MultiVariableTimeShifter();
	/// GriddedDataPointsManager gridMgr = new GriddedDataPointsManager(reader, agList);
	/// GriddedDataPoint gridDP = gridMgr.GetGriddedDataPoint();
	///
	/// for (int i = 0; i < dvs.Length; i++)
	/// {
	///		dvs[i] = new DataValue(mvts, gridDP.);
	///		mvts.AddDataValue(dvs[0]);
	///		dvs[i].SetEnterSmoothingFilter(new MovingAverageDouble(null, DefinedRepresentationList.rcBasicLinear, seconds*1000));
	///		mvts.AddTime(meData.Time);
	///		if (mvts.Time(out time))
	///		{
	///			gridDP = gridMgr.GetGriddedDataPoint(time);
	///		}
	/// }
	///
	/// </example>
    public class MultiVariableTimeShifter
    {
        #region internal fields
		/// <summary>
		/// _minTime and _maxTime track the oldest and newest times added through AddTime. Their
		/// difference is what gets checked against MaxDelay.
		/// </summary>
		internal long _minTime;
		internal long _maxTime = Int64.MinValue;
        /// <summary>
        /// The tolerances are reset by LogInterval: the plus tolerance is one log interval and the
        /// minus tolerance is zero.
        /// </summary>
        private DataValueComparer _dataValueComparer = new DataValueComparer(-1, -1);
		#endregion

        #region private fields
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public static readonly EquipmentDynamicsPerformanceCounters PerformanceCounters = new EquipmentDynamicsPerformanceCounters();

	    private bool			_cacheLoaded;
		private long			_cachedTime;

		private bool			_cachedTimeRemove;

		private bool			_oldestTimeSet;
		private ArrayList		_dataValues = new ArrayList(40);
		private bool			_morePoints = true;
		private int				_maxDelay = 2000;
	    private readonly ArrayList		_times = new ArrayList(30);
	    private long _lastAddedTime = long.MinValue;
		private readonly ArrayList _dataExitFilters = new ArrayList();
		private readonly ArrayList _dataEnterFilters = new ArrayList();
        private long			_oldestTime = Int64.MinValue;
        private uint _logInterval = 200;
        #endregion

		/// <summary>
        /// Gets the data value comparer.
		/// </summary>
        /// <value>The data value comparer.</value>    
		internal DataValueComparer DataValueComparer
		{
			get { return _dataValueComparer; }
		}

		/// <summary>
		/// Get or set Maximum delay
		/// </summary>
		/// <returns>get MaxDelay</returns>
		/// <param name='value'>set MaxDelay</param>
        public int MaxDelay
		{
			get { return _maxDelay; }
			set { _maxDelay = value; }
		}

		/// <summary>
		/// Get or set indicator that more points are expected tells class
		/// that it may need to use Max Delay.
		/// </summary>
		/// <returns>get MorePoints</returns>
		/// <param name='value'>set MorPoints</param>
        public bool MorePoints
		{
			get { return _morePoints; }
			set { _morePoints = value; }
		}

        /// <summary>
        /// Get or set number of milliseconds between samples in the log file.
        /// </summary>
        /// <returns>get LogInterval</returns>
        /// <param name='value'>set LogInterval</param>			
        [CLSCompliant(false)]
        public uint LogInterval
        {
            get { return _logInterval; }
            set
            {
                _logInterval = value;
                // A queued time matches the oldest value if it falls within one log interval after
                // it.
                PlusTolerance = _logInterval;
                MinusTolerance = 0.0;
            }
        }

        /// <summary>
        /// Get or set the plus tolerance.
        /// </summary>
        /// <returns>get PlusTolerance</returns>
        /// <param name='value'>set PlusTolerance</param>      
        private double PlusTolerance
        {
            get { return _dataValueComparer.PlusTolerance; }
            set { _dataValueComparer.PlusTolerance = value; }
        }
        
        /// <summary>
        /// Get or set the minus tolerance.
        /// </summary>
        /// <returns>get MinusTolerance</returns>
        /// <param name='value'>set MinusTolerance</param>     
        private double MinusTolerance
        {
            get { return _dataValueComparer.MinusTolerance; }
            set { _dataValueComparer.MinusTolerance = value; }
        }


		/// <summary>
		/// Adds a data value to the list of data values.  A DataValue must
		/// be created via.
		/// </summary>
        /// <param name="dv">data value added to the list</param>
		public void AddDataValue(DataValue dv)
		{
            _dataValues.Add(dv);
		}

		/// <summary>
        /// Checks if data value is available.
		/// </summary>
		/// <returns>if value available return true otherwise false</returns>
        public bool IsValueAvailable()
		{
			bool firstValue = true;
			bool isValueAvailable = false;

			if(_dataValues.Count == 0)
				return isValueAvailable;

            RunEnterFilters();

			// we haven't loaded enough points yet to allow us to check values
			if(_morePoints && _maxTime - _minTime < _maxDelay)
			{
				return isValueAvailable;
			}

			// Get the oldest value.
			if(!_oldestTimeSet)
			{
				foreach(DataValue dv in _dataValues)
				{
					DataValueInstance dvi = dv.GetRawValue();
					if(dvi == null) continue;

					if(firstValue)
					{
						_oldestTime = dvi.Time;
						firstValue = false;
					}
					else if(dvi.Time < _oldestTime)
					{
						_oldestTime = dvi.Time;
					}
				}
				_oldestTimeSet = true;
			}

			bool allValuesAvailable = true;
			bool isEmpty = true;
            foreach(DataValue dv in _dataValues)
			{
				if(!dv.IsValueAvailable(_oldestTime))
				{
					allValuesAvailable = false;
				}
                
                if(! dv.IsEmpty())
                    isEmpty = false;

			}
			_cachedTimeRemove = false;
			_cachedTime = _oldestTime;
			// if we have matched the oldest times put them together
			if(_times.Count > 0 && _dataValueComparer.Compare((long)_times[0], _oldestTime) == 0)
			{
				_cachedTimeRemove = true;
				_cachedTime = (long)_times[0];
				_oldestTime = _cachedTime;
			}
			
			if(!isEmpty)
			{
				// Both this branch and the next release the time whether or not every value is
				// available, so a lagging sensor cannot stall output past MaxDelay.
				if(allValuesAvailable && (_oldestTime + _maxDelay <= _maxTime))
				{
					_cacheLoaded = true;
					isValueAvailable = true;
					_oldestTimeSet = false;
				}
				else if(_oldestTime + _maxDelay <= _maxTime)
				{
					_cacheLoaded = true;
					isValueAvailable = true;
					_oldestTimeSet = false;
				} 
                else if (!MorePoints)
				{
					_cacheLoaded = true;
					isValueAvailable = true;
					_oldestTimeSet = false;
				}

				// Run the filters on the values.
				if(isValueAvailable && !RunExitFilters())
				{
					isValueAvailable = false;
				}
			}

			return isValueAvailable;
		}

		/// <summary>
		/// Add a filter that will get run after all enter filters and before any values
		/// are sent out of the data value.
		/// </summary>
		/// <param name='dataExitFilter'></param>
        public void AddExitFilter(IDataExitFilter dataExitFilter)
		{
            dataExitFilter.TimeShifter = this;

			// add into the exit list in such a way that it is after filters that it is dependant
			// on.
			int insertLocation = -1;
			for (int i = 0; i < _dataExitFilters.Count; i++)
			{
				if(dataExitFilter.IsDependantOn((IDataExitFilter)_dataExitFilters[i]))
				{
					insertLocation = i + 1;
				}
			}

			if(insertLocation >= 0)
			{
                _dataExitFilters.Insert(insertLocation, dataExitFilter);
			}
			else
			{
                _dataExitFilters.Add(dataExitFilter);
			}
		}

		/// <summary>
		/// Add a filter that will get run as data comes in.  It is intended to
		/// create a dynamic cache of times to be calculated, such as for transition
		/// filtering. 
		/// </summary>
		/// <param name='dataEnterFilter'></param>
        public void AddEnterFilter(IDataEnterFilter dataEnterFilter)
		{
			dataEnterFilter.TimeShifter = this;

			// add into the enter list in such a way that it is after filters that it is dependant
			// on.
			int insertLocation = -1;
			for (int i = 0; i < _dataEnterFilters.Count; i++)
			{
				if(dataEnterFilter.IsDependantOn((IDataEnterFilter)_dataEnterFilters[i]))
				{
					insertLocation = i + 1;
				}
			}

			if(insertLocation >= 0)
			{
				_dataEnterFilters.Insert(insertLocation, dataEnterFilter);
			}
			else
			{
				_dataEnterFilters.Add(dataEnterFilter);
			}
		}

		/// <summary>
		/// Run all the Exit Filters this is not a preferred interface but is
		/// available for advanced filtering
		/// </summary>
        /// <returns>returns true if filter run is successful</returns>
        public bool RunExitFilters()
		{
			bool returnValue = true;
			foreach(IDataExitFilter dataExitFilter in _dataExitFilters)
			{
				if(!dataExitFilter.Filter())
				{
					returnValue = false;
				}
			}
			return returnValue;
		}

        /// <summary>
        /// Run all the Enter Filters this is not a preferred interface but is
        /// available for advanced filtering
        /// </summary>
        /// <returns>returns true if filter run is successful</returns>
        public bool RunEnterFilters()
		{
			bool returnValue = true;
            // Nothing has been added yet, so enter filters are skipped.
            if (long.MinValue != _lastAddedTime)
			{
				foreach(IDataEnterFilter dataEnterFilter in _dataEnterFilters)
				{

					if(!dataEnterFilter.Filter())
					{
						returnValue = false;
					}
				}
			} 
			return returnValue;
		}

        /// <summary>
        /// Add time indicates to multi variable time shifter 
        /// that time has been added to data value instance.
        /// </summary>
        /// <param name="time">time added to data value instance</param>
        public void AddTime(long time)
		{
			_cacheLoaded = false;
			_lastAddedTime = time;
			if(_times.Count > 0)
			{
				if(time < _minTime)
				{
					_times.Insert(0, time);
					_minTime = time;
					return;
				}

                int i = _times.Count;

                for (; i > 0; i--)
				{
					long currentTime =  (long)_times[i-1];
					if(time >= currentTime)
					{
						break;
					}
				}

				// _maxTime changes only when the new time goes at the end of the queue.
				if(i < _times.Count)
				{
					_times.Insert(i, time);
					// This condition occurs if a double add occurs
					if(i == 0)
					{
						if(_times.Count >= 2)
						{
							// dup in 2nd position
							_times.Insert(1, time);
						}
						else
						{
							// add time to members
							_times.Add(time);
						}
					}
				} 
				else
				{
					// add time to members
					_times.Add(time);
					_maxTime = time;
				}
			} 
			else
			{
				_maxTime = time;
				_minTime = time;
				// add time to members
				_times.Add(time);
			}
		}

		/// <summary>
		/// Get time tells what time it is.  It should only be called after IsValueAvailable returns
		/// true.
		/// </summary>
		/// <param name='time'></param>
        public bool Time(out long time)
		{
			// Returns the cached time again on every call until AddTime clears the cache, but
			// removes the queued entry only on the first call.
			if(_cacheLoaded)
			{
				time = _cachedTime;
				if(_cachedTimeRemove)
				{
					_cachedTimeRemove = false;
					_times.RemoveAt(0);
					// this is to save method call - for performance.
					if(_times.Count > 0)
					{
						_minTime = (long)_times[0];
					}
				}
				return true;
			}
			else
			{
				time = long.MinValue;
				return false;
			} 
		}

		/// <summary>
		/// Clears all remaining cached items. 
		/// </summary>
		public void ClearRemainingDataValuesCache()
		{
			foreach(DataValue dv in _dataValues)
			{
				dv.GetShiftedValue();
			}
		}
		/// <summary>
		/// Tells the multi value time shifter that it can call all filter's stop methods.
		/// </summary>
        public void Close()
		{
			CompleteExitFilters();
            CompleteEntryFilters();
		}

		private void CompleteEntryFilters()
		{
			foreach(IDataEnterFilter dataEnterFilter in _dataEnterFilters)
			{
				dataEnterFilter.Complete();
			}
		}

		private void CompleteExitFilters()
		{
			foreach(IDataExitFilter dataExitFilter in _dataExitFilters)
			{
				dataExitFilter.Complete();
			}
		}

		internal void AddDataValueInstance(DataValueInstance dvi)
		{
			if(_oldestTimeSet && dvi.Time < _oldestTime)
			{
				_oldestTime = dvi.Time;
			}
		}

        internal Int64 GetCurrentTime()
		{
            // Calling this before any AddTime throws.
            if (Int64.MinValue == _lastAddedTime)
			{
                throw new ApplicationException(SpatialTools.InvalidCallSequence);
			}
			
			return _lastAddedTime;
		}

    }
}
