/*
 * Keeps one variable's time-shifted samples in a list sorted by time, with _minTime and _maxTime
 * mirroring its first and last entries. AddValue stamps each sample with the owner's current time
 * plus TimeShift, takes an instance from a ring pool, and inserts or merges it. IsValueAvailable
 * loads the head into a cache when it matches a time within the owner's tolerance, and
 * GetShiftedValue pops that cached head. After each change, registered TimeIndexers are moved to
 * the entry at or before the owner's minimum time plus their offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
	public class DataValue
	{
		const int PoolSize = 1000;

		long _maxTime;
		long _minTime;
		readonly ArrayList _timeIndexers = new ArrayList();
		readonly MultiVariableTimeShifter _parent;
		bool _cacheLoaded;
		DataValueInstance _cachedValue;

		readonly DataValueInstance[] _dviPool = new DataValueInstance[PoolSize];
		int _currentPoolItem;
		int _lastPoolItemInUse;
		bool _debugOverflowInstancePoolReported;

		readonly IDataMergeFilter _mergeFilter;

		public DataValue(MultiVariableTimeShifter parent, int timeShift)
		{
			DataValueInstances = new List<DataValueInstance>();
			_parent = parent;
			TimeShift = timeShift;
			for (int i = 0; i < PoolSize; i++)
				_dviPool[i] = new DataValueInstance { FromPool = true };
			_mergeFilter = new NullDataMergeFilter(this) { TimeShifter = _parent };
		}

		/// <summary>
		/// Hands out the next ring slot and advances the cursor with wrap-around; if that slot is
		/// still in use, a new instance outside the pool is created instead, so allocation never
		/// blocks.
		/// </summary>
		DataValueInstance AllocDataValueInstance(long time, object value)
		{
			DataValueInstance dvi = _dviPool[_currentPoolItem];
			if (++_currentPoolItem >= PoolSize)
			{
				_currentPoolItem = 0;
			}
			if (dvi.InUse)
			{
				if (!_debugOverflowInstancePoolReported)
				{
					_debugOverflowInstancePoolReported = true;
				}
				dvi = new DataValueInstance();
			}
			dvi.Set(time, value);
			return dvi;
		}

		/// <summary>
		/// Rewinds the ring cursor by one so the next allocation reuses this slot, which only lines
		/// up when dvi was the most recent allocation, as in AddValue; instances from outside the
		/// pool are just unset.
		/// </summary>
		public void FreeDataValueInstanceFromTop(DataValueInstance dvi)
		{
			if (dvi.FromPool)
			{
				_currentPoolItem--;
				if (_currentPoolItem < 0)
				{
					_currentPoolItem = PoolSize - 1;
				}
			}
			dvi.UnSet();
		}

		/// <summary>
		/// Advances _lastPoolItemInUse only when the freed instance sits in that slot, so it tracks
		/// frees in allocation order.
		/// </summary>
		public void FreeDataValueInstance(DataValueInstance dvi)
		{
			dvi.UnSet();
			DataValueInstance dviLast = _dviPool[_lastPoolItemInUse];
			if (dvi == dviLast)
			{
				_lastPoolItemInUse++;
				if (_lastPoolItemInUse >= PoolSize)
				{
					_lastPoolItemInUse = 0;
				}
			}
		}

		/// <summary>
		/// Each indexer's target is owner _minTime plus its Time. Targets outside this list's range
		/// get -1, the exact maximum gets the last index, and otherwise the index walks from its
		/// previous position to the last entry with Time &lt;= target. Example: times 10, 20, 30,
		/// owner minimum 5, offset 17 give target 22, and the walk from index 0 stops at 1.
		/// </summary>
		void UpdateTimeIndexers()
		{
			if (_timeIndexers.Count > 0)
			{
				foreach (TimeIndexer timeIndexer in _timeIndexers)
				{
					long idxTime = _parent._minTime + timeIndexer.Time;
					if (idxTime < _minTime || idxTime > _maxTime)
					{
						timeIndexer.SetCurrentIndex(-1);
					}
					else if (idxTime == _maxTime)
					{
						timeIndexer.SetCurrentIndex(DataValueInstances.Count - 1);
					}
					else
					{
						int idx = timeIndexer.CurrentIndex;
						if (idx < 0)
							idx = 0;
						while (idx > 0 && DataValueInstances[idx].Time > idxTime)
						{
							idx--;
						}
						while (idx < DataValueInstances.Count - 1 && DataValueInstances[idx + 1].Time <= idxTime)
						{
							idx++;
						}
						timeIndexer.SetCurrentIndex(idx);
					}
				}
			}
		}

		public int TimeShift { get; set; }

		public List<DataValueInstance> DataValueInstances { get; private set; }

		/// <summary>
		/// Null unless the last IsValueAvailable call matched and no AddValue or GetShiftedValue
		/// call has run since.
		/// </summary>
		public DataValueInstance CachedValue
		{
			get
			{
				if (!_cacheLoaded)
					return null;
				return _cachedValue;
			}
		}

		public void AddExitFilter(IDataExitFilter dataExitFilter)
		{
			dataExitFilter.DataValue = this;
			_parent.AddExitFilter(dataExitFilter);
		}

		public bool IsEmpty()
		{
			return 0 == DataValueInstances.Count;
		}

		/// <summary>
		/// Checks only the head entry against time, so a later entry that would match is not
		/// considered.
		/// </summary>
		public bool IsValueAvailable(long time)
		{
			DataValueInstance dvi = GetRawValue();
			if (dvi != null && _parent.DataValueComparer.Compare(dvi, time) == 0)
			{
				_cacheLoaded = true;
				_cachedValue = dvi;
				return true;
			}
			_cacheLoaded = false;
			_cachedValue = null;
			return false;
		}

		/// <summary>
		/// With a cached match, the head is removed and freed and the cached instance is returned;
		/// it is already marked not in use, so read it before the pool cycles back to its slot.
		/// Without a loaded cache it only refreshes indexers and returns null.
		/// </summary>
		public DataValueInstance GetShiftedValue()
		{
			if (_cacheLoaded)
			{
				_cacheLoaded = false;
				if (_cachedValue != null)
				{
					if (DataValueInstances.Count > 0)
					{
						DataValueInstances.RemoveAt(0);
						// free up this data value instance for later use
						FreeDataValueInstance(_cachedValue);
					}
					if (DataValueInstances.Count > 0)
					{
						_minTime = DataValueInstances[0].Time;
						UpdateTimeIndexers();
					}
					else
					{
						foreach (TimeIndexer timeIndexer in _timeIndexers)
						{
							timeIndexer.SetCurrentIndex(-1);
						}
						_minTime = long.MaxValue;
						_maxTime = long.MinValue;
					}
				}
				else
				{
					UpdateTimeIndexers();
				}
				return _cachedValue;
			}

			UpdateTimeIndexers();
			return null;
		}

		/// <summary>
		/// Starts the indexer at the last entry strictly earlier than owner _minTime plus its
		/// offset.
		/// </summary>
		public TimeIndexer AddTimeIndexer(int time)
		{
			TimeIndexer ti = new TimeIndexer(_parent, this, time);
			if (DataValueInstances.Count > 0)
			{
				long idxTime = _parent._minTime + ti.Time;
				for (int i = DataValueInstances.Count - 1; i >= 0; i--)
				{
					if (DataValueInstances[i].Time < idxTime)
					{
						ti.SetCurrentIndex(i);
						break;
					}
				}
			}
			else
			{
				ti.SetCurrentIndex(-1);
			}

			_timeIndexers.Add(ti);
			return ti;
		}

		public void AddValue(object value)
		{
			_cacheLoaded = false;
			long time = _parent.GetCurrentTime();
			long shiftedTime = time + TimeShift;

			DataValueInstance dvi = AllocDataValueInstance(shiftedTime, value);
			_parent.AddDataValueInstance(dvi);


			bool valueAdded = false;
			if (DataValueInstances.Count > 0)
			{
				// Earlier than the head: kept only when it is within tolerance of the head and the
				// merge filter returns false; otherwise it is dropped and returned to the pool.
				if (shiftedTime < _minTime)
				{
					if (_parent.DataValueComparer.Compare(DataValueInstances[0], dvi) == 0)
					{
						if (!_mergeFilter.Filter(dvi, DataValueInstances[0], null))
						{
							DataValueInstances.Insert(0, dvi);
							_minTime = shiftedTime;
							valueAdded = true;
						}
					}
				}
				else if (shiftedTime >= _maxTime)
				{
					// At or after the tail: a value within tolerance of the last entry goes to the
					// merge filter, anything further out is appended.
					if (_parent.DataValueComparer.Compare(DataValueInstances[DataValueInstances.Count - 1], dvi) == 0)
					{
						if (!_mergeFilter.Filter(dvi, DataValueInstances[DataValueInstances.Count - 1], null))
						{
							DataValueInstances.Add(dvi);
							_maxTime = shiftedTime;
							valueAdded = true;
						}
					}
					else
					{
						DataValueInstances.Add(dvi);
						_maxTime = shiftedTime;
						valueAdded = true;
					}
				}
				else
				{
					// Finds the slot just after the last entry with Time <= shiftedTime; times 10,
					// 20, 30 with shiftedTime 20 give i = 2.
					int i = DataValueInstances.Count;
					for (; i > 0; i--)
					{
						if (shiftedTime >= DataValueInstances[i - 1].Time)
							break;
					}
					if (i < DataValueInstances.Count)
					{
						if (i == 0)
						{
							_minTime = shiftedTime;
						}
						// The merge filter decides only when the new value is within tolerance of
						// both neighbours; otherwise it is inserted between them.
						if (_parent.DataValueComparer.Compare(DataValueInstances[i], dvi) == 0 &&
							_parent.DataValueComparer.Compare(DataValueInstances[i - 1], dvi) == 0)
						{
							if (!_mergeFilter.Filter(dvi, DataValueInstances[i - 1], DataValueInstances[i]))
							{
								DataValueInstances.Insert(i, dvi);
								valueAdded = true;
							}
						}
						else
						{
							DataValueInstances.Insert(i, dvi);
							valueAdded = true;
						}
					}
					else
					{
						if (_parent.DataValueComparer.Compare(dvi, DataValueInstances[DataValueInstances.Count - 1]) == 0)
						{
							if (!_mergeFilter.Filter(dvi, DataValueInstances[DataValueInstances.Count - 1], null))
							{
								DataValueInstances.Add(dvi);
								_maxTime = shiftedTime;
								valueAdded = true;
							}
						}
						else
						{
							DataValueInstances.Add(dvi);
							_maxTime = shiftedTime;
							valueAdded = true;
						}
					}
				}
				UpdateTimeIndexers();
			}
			else
			{
				_maxTime = shiftedTime;
				_minTime = shiftedTime;
				DataValueInstances.Add(dvi);
				valueAdded = true;

				foreach (TimeIndexer timeIndexer in _timeIndexers)
				{
					timeIndexer.SetCurrentIndex(-1);
				}
			}
			if (!valueAdded)
			{
				// this last data value isn't necessary, put it back in the pool
				FreeDataValueInstanceFromTop(dvi);
			}
		}

		/// <summary>
		/// Calls are compiled only where DEBUG_VALIDATE is defined at the call site.
		/// </summary>
		[Conditional("DEBUG_VALIDATE")]
		public void DebugValidate()
		{
			foreach (TimeIndexer timeIndexer in _timeIndexers)
			{
				if (timeIndexer.CurrentIndex > 0)
				{
					long curTime = _parent._minTime;
					long indexerTime = timeIndexer.Time;
					object nextValue = timeIndexer.NextValue;
				}
			}
		}

		internal DataValueInstance GetRawValue()
		{
			if (DataValueInstances.Count > 0)
				return DataValueInstances[0];
			return null;
		}
	}
}
