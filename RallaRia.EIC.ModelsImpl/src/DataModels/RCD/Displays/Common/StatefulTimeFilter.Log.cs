/*
 * Corrects log timestamps whose recorded resolution is coarser than their logging rate.
 * TimeHistory counts how many consecutive samples repeat the same raw time. StatefulTimeFilter
 * feeds each time into that shared history, inspects the early samples to pick an
 * ITimeCorrectionFilter, and then delegates each timestamp to it. The filters read the history but
 * never update it, so AddTime must run before filtering and Next after.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <summary>
	/// Works in two phases: AddTime counts repeats against the time committed by the last Next, and
	/// Next commits the latest time.
	/// </summary>
	public class TimeHistory
	{
		/// <summary>
		/// A value of -1 means nothing has been committed yet, so the first AddTime counts as a
		/// repeat only if its time is -1.
		/// </summary>
		private long _previousTime = -1;
		private long _cachedTime = -1;
		private int _previousTimeMatches = 0;
		public long PreviousTime
		{
			get
			{
				return _previousTime;
			}
		}
		public int TimeMatches
		{
			get
			{
				return _previousTimeMatches;
			}
		}
		/// <summary>
		/// Example: times 5000, 5000, 5000, each followed by Next, give TimeMatches 1, 2, 3; a
		/// following 5200 resets the count to 1.
		/// </summary>
		public void AddTime(long time)
		{
			if (_previousTime == time)
			{
				++_previousTimeMatches;
			}
			else
			{
				_previousTimeMatches = 1;
			}
			_cachedTime = time;
		}
		public void Next()
		{
			_previousTime = _cachedTime;
		}
	}


	public class FiveHertzOneSecondResolutionTimeCorrectionFilter:ITimeCorrectionFilter
	{
		TimeHistory _timeHistory;
		
		public FiveHertzOneSecondResolutionTimeCorrectionFilter( TimeHistory timeHistory )
		{
			_timeHistory = timeHistory;
		}		

		/// <summary>
		/// The nth sample with the same stamp moves forward by 200*(n-1), so the third sample
		/// stamped 7000 becomes 7400.
		/// </summary>
		public long FilterTime(long time)
		{
			return time + (200 * (_timeHistory.TimeMatches-1));
		}
		public TimeHistory TimeHistory
		{
			set
			{
				_timeHistory = value;
			}
		}

		public string FilterTypeText
		{
			get
			{
				return "5 Hz with 1 sec resolution";
			}
		}
		public int DerivedLogInterval
		{
			get
			{
				return 200;
			}
		}
	}

	/// <summary>
	/// Spreads repeated stamps like the 5 Hz one-second filter, but with a configurable step.
	/// </summary>
	public class LogTimeCorrectionFilter:ITimeCorrectionFilter
	{
		TimeHistory _timeHistory;
		int _logInterval;
		
		public LogTimeCorrectionFilter( int logInterval, TimeHistory timeHistory )
		{
			_logInterval = logInterval;
			_timeHistory = timeHistory;
		}

		public virtual int LogInterval
		{
			get
			{
				return _logInterval;
			}
			set
			{
				_logInterval = value;
			}
		}		

		public virtual long FilterTime(long time)
		{
			// Example with interval 1000: the second sample stamped 4000 becomes 5000.
			return time + (_logInterval * (_timeHistory.TimeMatches-1));
		}
		public TimeHistory TimeHistory
		{
			set
			{
				_timeHistory = value;
			}
		}

		public virtual string FilterTypeText
		{
			get
			{
				return string.Format("LogTimeCorrectionFilter with Log Interval: {0}", this._logInterval);
			}
		}
		public int DerivedLogInterval
		{
			get
			{
				return _logInterval;
			}
		}
	}

	/// <summary>
	/// Ignores the repeat count and instead hands out evenly spaced times from a base.
	/// </summary>
	public class ForcedIntervalLogTimeCorrectionFilter:LogTimeCorrectionFilter
	{
		public ForcedIntervalLogTimeCorrectionFilter( int logInterval, TimeHistory timeHistory ):
			base(logInterval, timeHistory)
		{
		}
		/// <summary>
		/// The first call sets the base, and each later call advances the sequence by one interval.
		/// A raw jump of more than 2000 ms from the previous raw time re-anchors the base there and
		/// returns the raw time. Example with interval 1000: raw 0, 0, 1000 give 0, 1000, 2000; a
		/// following raw 9000 returns 9000.
		/// </summary>
		public override long FilterTime(long time)
		{
			if (false == _timeBaseSet)
			{
				_timeBaseSet = true;
				_timeBase = time;
				_timeSequence = 0;
			}
			else
			{
				++_timeSequence;
			}
			long filteredTime = _timeBase + (_timeSequence * this.LogInterval);
			if (_previousTime != null)
			{
				if (System.Math.Abs(time - _previousTime.Value) > _timeOffsetTolerance)
				{
					_timeBase = time;
					_timeSequence = 0;
					filteredTime = time;
				}
			}
			_previousTime = time;
			return filteredTime;
		}
		long _timeBase;
		bool _timeBaseSet;
		long? _previousTime = null;
		int _timeSequence;
		/// <summary>
		/// Largest gap in milliseconds between consecutive raw times that still continues the
		/// sequence.
		/// </summary>
		int _timeOffsetTolerance = 2000;

		public override string FilterTypeText
		{
			get
			{
				return string.Format("ForcedIntervalLogTimeCorrectionFilter with Log Interval: {0}", this.LogInterval);
			}
		}
	}

	public class FiveHertzQuarterSecondResolutionTimeCorrectionFilter:ITimeCorrectionFilter
	{
		/// <summary>
		/// Starts at 0 and keeps the slot from the last repeated stamp until another repeat
		/// replaces it.
		/// </summary>
		int _offsetRange;
		TimeHistory _timeHistory;
		
		public FiveHertzQuarterSecondResolutionTimeCorrectionFilter( TimeHistory timeHistory )
		{
			_timeHistory = timeHistory;
		}

		/// <summary>
		/// Rounds the millisecond part to a quarter-second slot from 0 to 3, where 875..999 wrap to
		/// 0, then places the slot on a 200 ms grid. A repeated stamp records its slot in
		/// _offsetRange; that slot, when repeated, and any slot above it are shifted up one.
		/// Example: 3250 with no repeat and _offsetRange 0 gives slot 1, shifted to 2, so
		/// 3000-100+400 = 3300. A repeated 3500 gives slot 2, stores 2, shifts to 3, so
		/// 3000+100-100+600 = 3600.
		/// </summary>
		public long FilterTime(long time)
		{
			int fractionalSeconds = (int)(time % 1000);
			int section = (fractionalSeconds+125)/250;

			while (section > 3)
			{
				section = section - 4;
			}
			if (_timeHistory.TimeMatches > 1)
			{
				_offsetRange = section;
			} 
			if (((_offsetRange == section) && (_timeHistory.TimeMatches > 1)) || (section > _offsetRange))
			{
				++section;
			}
			// Integer division truncates to the whole second; then 50 ms per _offsetRange step, a
			// fixed -100 and 200 ms per slot are added.
			long computedTime = ((time/1000*1000)+((_offsetRange*50)-100+(section*200)));
			return computedTime;
		}
		public TimeHistory TimeHistory
		{
			set
			{
				_timeHistory = value;
			}
		}

		public string FilterTypeText
		{
			get
			{
				return "5 Hz with 1/4 sec resolution";
			}
		}
		public int DerivedLogInterval
		{
			get
			{
				return 1000;
			}
		}
	}
	/// <summary>
	/// Returns times unchanged. Its DerivedLogInterval of 0 makes StatefulTimeFilter report no
	/// derived interval.
	/// </summary>
	public class NullTimeCorrectionFilter:ITimeCorrectionFilter
	{
		public long FilterTime(long time)
		{
			return time;
		}
		public TimeHistory TimeHistory
		{
			set
			{
			}
		}

		public string FilterTypeText
		{
			get
			{
				return "No time correction being applied";
			}
		}
		public int DerivedLogInterval
		{
			get
			{
				return 0;
			}
		}
	}
	/// <summary>
	/// Starts with the null filter and, while analysing, swaps filters based on repeat counts and
	/// raw time gaps. Once _analysing turns false, the chosen filter stays for the rest of the
	/// stream.
	/// </summary>
	public class StatefulTimeFilter:IStatefulTimeFilter
	{
		/// <summary>
		/// Holds int.MinValue until LogInterval is set; only _logIntervalSpecified says whether the
		/// value counts.
		/// </summary>
		int _logInterval = int.MinValue;
		bool _logIntervalSpecified;
		bool _analysing = true;
		bool _firstTimeCheck = true;
		TimeHistory _timeHistory = new TimeHistory();
		ITimeCorrectionFilter _timeFilter;
		public enum TimeCorrectionFilterType
		{
			NullCorrectionFilter,
			Log200msCorrectionFilter,
			Log1000msCorrectionFilter,
			FiveHertzQuarterSecondResolutionTimeCorrectionFilter,
			FiveHertzOneSecondResolutionTimeCorrectionFilter,

			Forced200msCorrectionFilter,
			Forced1000msCorrectionFilter
			
		}
		public StatefulTimeFilter()
		{
			_timeFilter = new NullTimeCorrectionFilter();
		}
		public int LogInterval
		{
			get
			{
				return _logInterval;
			}
			set
			{
				_logInterval = value;
				_logIntervalSpecified = true;
			}
		}

		public bool LogIntervalSpecified
		{
			get
			{
				return _logIntervalSpecified;
			}
		}

		/// <summary>
		/// An explicitly set interval wins; otherwise the active filter's interval is used, which
		/// is 0 for the null filter.
		/// </summary>
		public int DerivedLogInterval
		{
			get
			{
				if (_logIntervalSpecified)
				{
					return _logInterval;
				}
				if (null != _timeFilter)
				{
					return _timeFilter.DerivedLogInterval;
				}
				return 0;
			}
		}

		public bool DerivedLogIntervalSpecified
		{
			get
			{
				if (_logIntervalSpecified)
				{
					return true;
				}
				if ((null != _timeFilter) && (_timeFilter.DerivedLogInterval > 0))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Clears only the flag and leaves the stored value, so DerivedLogInterval falls back to
		/// the active filter.
		/// </summary>
		public void SetLogIntervalUnspecified()
		{
			_logIntervalSpecified = false;
		}

		/// <summary>
		/// Gives each new filter the same history so it sees the same repeat counts. An unknown
		/// value throws NotSupportedException.
		/// </summary>
		public ITimeCorrectionFilter FilterFactory( TimeCorrectionFilterType filterType, TimeHistory timeHistory )
		{
			switch (filterType)
			{
				case TimeCorrectionFilterType.NullCorrectionFilter:
					return new NullTimeCorrectionFilter();
				case TimeCorrectionFilterType.Log200msCorrectionFilter:
					return new LogTimeCorrectionFilter(200, timeHistory);
				case TimeCorrectionFilterType.Log1000msCorrectionFilter:
					return new LogTimeCorrectionFilter(1000, timeHistory);
				case TimeCorrectionFilterType.FiveHertzQuarterSecondResolutionTimeCorrectionFilter:
					return new FiveHertzQuarterSecondResolutionTimeCorrectionFilter(timeHistory);
				case TimeCorrectionFilterType.FiveHertzOneSecondResolutionTimeCorrectionFilter:
					return new FiveHertzOneSecondResolutionTimeCorrectionFilter(timeHistory);
				case TimeCorrectionFilterType.Forced200msCorrectionFilter:
					return new ForcedIntervalLogTimeCorrectionFilter(200, timeHistory);
				case TimeCorrectionFilterType.Forced1000msCorrectionFilter:
					return new ForcedIntervalLogTimeCorrectionFilter(1000, timeHistory);
				default:
					throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// previousMatches holds the repeat count before this sample. The pair (TimeMatches,
		/// previousMatches) then tells a third identical stamp (3, 2) apart from a fresh stamp (1,
		/// n).
		/// </summary>
		public long FilterTime(long time)
		{
			int previousMatches = _timeHistory.TimeMatches;
			_timeHistory.AddTime(time);
			long timeDifference = time - _timeHistory.PreviousTime;
			if (_analysing)
			{
				// Special handling to disambiguate .2 forced or not
				// Examine the first couple of times for special cases
				if (_firstTimeCheck)
				{
					System.Diagnostics.Trace.Assert(_timeFilter is NullTimeCorrectionFilter);
					System.Diagnostics.Trace.Assert(_timeHistory.TimeMatches == 1);
					System.Diagnostics.Trace.Assert(previousMatches == 0);
					// A specified interval other than 200 or 1000 leaves the null filter in place.
					if (this.LogIntervalSpecified)
					{
						if (200 == LogInterval)
						{
							_timeFilter = this.FilterFactory(TimeCorrectionFilterType.FiveHertzQuarterSecondResolutionTimeCorrectionFilter, _timeHistory);
						}
						else if (1000 == LogInterval)
						{
							_timeFilter = this.FilterFactory(TimeCorrectionFilterType.Forced1000msCorrectionFilter, _timeHistory);
						}
					}
					else
					{
						_timeFilter = this.FilterFactory(TimeCorrectionFilterType.FiveHertzQuarterSecondResolutionTimeCorrectionFilter, _timeHistory);
					}
					_firstTimeCheck = false;
				}
				else
				{
					if (this.LogIntervalSpecified)
					{
						if (200 == LogInterval)
						{
							if (0 == timeDifference)
							{
								// A third sample in a row with the same stamp replaces the
								// quarter-second filter with 200 ms spreading and ends analysis.
								if ((3 == _timeHistory.TimeMatches) && (2 == previousMatches))
								{
									if (_timeFilter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
									{
										_timeFilter = FilterFactory(TimeCorrectionFilterType.Log200msCorrectionFilter, _timeHistory);
										_analysing = false;
									}
								}
							}
							else if (250 == timeDifference)
							{
								// A 250 ms step after one or two samples at the previous stamp
								// keeps the quarter-second filter and ends analysis.
								if (1 == _timeHistory.TimeMatches)
								{
									if (_timeFilter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
									{
										if ((1 == previousMatches) || (2 == previousMatches))
										{
											_analysing = false;
										}
									}
								}
							}
							else if (1000 == timeDifference)
							{
								if (1 == previousMatches)
								{
									if (_timeFilter is NullTimeCorrectionFilter)
									{
										_timeFilter = FilterFactory(TimeCorrectionFilterType.FiveHertzOneSecondResolutionTimeCorrectionFilter, _timeHistory);
										_analysing = false;
									}
								}								
							}
						}
						else if (1000 == LogInterval)
						{
							// The first sample already chose the forced 1000 ms filter, a
							// LogTimeCorrectionFilter subclass, so a second identical stamp ends
							// analysis with it.
							if (0 == timeDifference)
							{
								if (2 == _timeHistory.TimeMatches)
								{
									if (1 == previousMatches)
									{
										if (_timeFilter is LogTimeCorrectionFilter)
										{
											if (1000 == ((LogTimeCorrectionFilter)_timeFilter).LogInterval)
											{
												_analysing = false;
											}
										}
									}
								}
							}
							else if (1000 == timeDifference)
							{
								if (1 == _timeHistory.TimeMatches)
								{
									if (1 == previousMatches)
									{
										if (_timeFilter is NullTimeCorrectionFilter)
										{
											_analysing = false;
										}
									}
								}
							}
						}
						else
						{
							// Else just put in the null time filter
							if (!(this._timeFilter is NullTimeCorrectionFilter))
							{
								// Any other specified interval keeps the null filter on every
								// call, and analysis never ends on this path.
								this._timeFilter = FilterFactory(TimeCorrectionFilterType.NullCorrectionFilter, _timeHistory);
							}
						}
					}
					else
					{
						// Apply a filter that corrects the time to the 1/4 sec resolution
						if (0 == timeDifference)
						{
							// A third identical stamp swaps the quarter-second filter for 200 ms
							// spreading; a sixth identical stamp under that filter ends analysis.
							if (3 == _timeHistory.TimeMatches)
							{
								if (2 == previousMatches)
								{
									if (_timeFilter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
									{
										_timeFilter = FilterFactory(TimeCorrectionFilterType.Log200msCorrectionFilter, _timeHistory);
									}
								}
							}
							else if ((6 == _timeHistory.TimeMatches) && (5 == previousMatches))
							{
								if (_timeFilter is LogTimeCorrectionFilter)
								{
									if (200 == ((LogTimeCorrectionFilter)_timeFilter).LogInterval)
									{
										_analysing = false;
									}
								}
							}
						}
							// We need something to differentiate log 200ms from log 1000
						else if (1000 == timeDifference)
						{
							// A 1000 ms step after a lone sample switches to the null filter and
							// ends analysis.
							if (1 == _timeHistory.TimeMatches)
							{
								if (1 == previousMatches)                        
								{
									if (_timeFilter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
									{
										_timeFilter = FilterFactory(TimeCorrectionFilterType.NullCorrectionFilter, _timeHistory);
										_analysing = false;
									}
								}
							}
							else if ((0 == _timeHistory.TimeMatches) && (5 == previousMatches))
							{
								if (_timeFilter is LogTimeCorrectionFilter)
								{
									if (200 == ((LogTimeCorrectionFilter)_timeFilter).LogInterval)
									{
										_timeFilter = FilterFactory(TimeCorrectionFilterType.FiveHertzOneSecondResolutionTimeCorrectionFilter, _timeHistory);
										_analysing = false;
									}
								}
							}
						}
					}
				}
			}
			// Next runs last so that the following call measures its difference from this raw
			// time, not the corrected one.
			long correctedTime = _timeFilter.FilterTime(time);
			_timeHistory.Next();
			return correctedTime;
		}

		public string FilterType
		{
			get
			{
				return _timeFilter.FilterTypeText;
			}
		}
	}

	/// <summary>
	/// Passes times through unchanged. It stores the log interval but always reports a derived
	/// interval of 0.
	/// </summary>
	public class NullStatefulTimeFilter : IStatefulTimeFilter
	{
		int _logInterval;
		bool _logIntervalSpecified;

		public int LogInterval
		{
			get
			{
				return _logInterval;
			}
			set
			{
				_logInterval = value;
				_logIntervalSpecified = true;
			}
		}


		public bool LogIntervalSpecified
		{
			get
			{
				return _logIntervalSpecified;
			}
		}

		public int DerivedLogInterval
		{
			get
			{
				return 0;
			}
		}

		public bool DerivedLogIntervalSpecified
		{
			get
			{
				return false;
			}
		}

		public void SetLogIntervalUnspecified()
		{
			_logIntervalSpecified = false;
		}

		public long FilterTime(long time)
		{
			return time;
		}

		public string FilterType
		{
			get
			{
				return "NullTimeFilter";
			}
		}
	}
}
