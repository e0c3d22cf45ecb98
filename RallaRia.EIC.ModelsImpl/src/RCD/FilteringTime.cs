/*
 * Rewrites a stream of sample times, where one second is 1000 units in the arithmetic, into
 * corrected times. StatefulTimeFilter adds each time to a shared TimeHistory and compares the step
 * from the previous time and the match count before and after this sample. From these it swaps in
 * one of several ITimeCorrectionFilter strategies built by FilterFactory, then stops reconfiguring
 * once a pattern is recognised. Every strategy built there holds the same TimeHistory, so it sees
 * this sample's counts before Next advances the history. StatefulTimeFilterFactory picks either
 * this adaptive filter or the pass-through NullStatefulTimeFilter.
 */
using System;
using System.Diagnostics;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Replaces input times with a fixed grid: an anchor time plus one LogInterval per call,
    /// re-anchoring on the input whenever consecutive inputs jump apart by more than the reset
    /// threshold.
    /// </summary>
    public class ForcedIntervalLogTimeCorrectionFilter : LogTimeCorrectionFilter
    {
        /// <summary>
        /// Anchor from which outputs are counted; set from the first input and from each input that
        /// triggers a reset.
        /// </summary>
        private long m_PreviousOutputTime;
        private bool m_WritingStarted;
        /// <summary>
        /// Calls since the anchor was set; multiplied by LogInterval to give the output offset.
        /// </summary>
        private int m_NumberBlocksLoggedSincePreviousRecording;
        /// <summary>
        /// Largest gap allowed between consecutive inputs before re-anchoring; the test is strict,
        /// so a gap of exactly 2000 keeps the grid.
        /// </summary>
        private int m_config_LogTimeResetThreshold = 2000;
        /// <summary>
        /// Null until the first call has been recorded, so the jump test is skipped on that call.
        /// </summary>
        private long? m_PreviousInputTime;

        public ForcedIntervalLogTimeCorrectionFilter(int logInterval, TimeHistory timeHistory)
            : base(logInterval, timeHistory) { }

        #region Public Interface
        /// <summary>
        /// With LogInterval 200 and inputs 1000, 1000, 1250, the outputs are 1000, 1200, 1400
        /// regardless of the inputs; a next input of 5000 differs from 1250 by 3750, above 2000, so
        /// it is returned unchanged and becomes the new anchor.
        /// </summary>
        public override long FilterTime(long time)
        {
            if (m_WritingStarted)
            {
                m_NumberBlocksLoggedSincePreviousRecording++;
            }
            else
            {
                m_WritingStarted = true;
                m_PreviousOutputTime = time;
                m_NumberBlocksLoggedSincePreviousRecording = 0;
            }

            long output = m_PreviousOutputTime + m_NumberBlocksLoggedSincePreviousRecording * LogInterval;
            // The jump is measured against the previous input, not the previous output, so the
            // grid drifting away from the inputs never triggers a reset by itself.
            if (m_PreviousInputTime.HasValue && Math.Abs(time - m_PreviousInputTime.Value) > m_config_LogTimeResetThreshold)
            {
                m_PreviousOutputTime = time;
                m_NumberBlocksLoggedSincePreviousRecording = 0;
                output = time;
            }

            m_PreviousInputTime = time;
            return output;
        }

        public override string FilterTypeText => $"ForcedIntervalLogTimeCorrectionFilter with Log Interval: {LogInterval}";
        #endregion
    }

    public class FiveHertzQuarterSecondResolutionTimeCorrectionFilter : ITimeCorrectionFilter
    {
        /// <summary>
        /// Quarter index used in the output offset; refreshed only while TimeMatches exceeds 1,
        /// otherwise it keeps its last value, starting at 0.
        /// </summary>
        private int m_PreviousOutputTenthSeconds;
        private TimeHistory m_TimeHistory;

        #region Public Interface
        public FiveHertzQuarterSecondResolutionTimeCorrectionFilter(TimeHistory timeHistory)
        {
            m_TimeHistory = timeHistory;
        }

        public long FilterTime(long time)
        {
            // Milliseconds past the whole second, e.g. 12380 gives 380.
            int millisecondsIntoSecond = (int)(time % 1000);
            // Rounds to the nearest quarter second: (380 + 125) / 250 = 2. Results run 0 to 4,
            // where 4 means 875 or more.
            int deciSecondsIn = (millisecondsIntoSecond + 125) / 250;

            // Index 4 wraps to 0; the whole second added below is still that of the input.
            if (deciSecondsIn > 3)
            {
                deciSecondsIn -= 4;
            }

            // When TimeMatches exceeds 1 the current index becomes the reference, so the test
            // below finds them equal and bumps the index.
            if (m_TimeHistory.TimeMatches > 1)
            {
                m_PreviousOutputTenthSeconds = deciSecondsIn;
            }

            if ((m_PreviousOutputTenthSeconds == deciSecondsIn && m_TimeHistory.TimeMatches > 1)
                || deciSecondsIn > m_PreviousOutputTenthSeconds)
            {
                deciSecondsIn++;
            }

            // Whole second + reference*50 − 100 + index*200. With TimeMatches 2 and time 12250:
            // index 1, reference 1, bumped to 2, giving 12000 + 50 − 100 + 400 = 12350. With
            // TimeMatches 1, reference 0 and time 12500: index 2 > 0, bumped to 3, giving 12500.
            return time / 1000 * 1000 + (m_PreviousOutputTenthSeconds * 50 - 100 + deciSecondsIn * 200);
        }

        public TimeHistory TimeHistory { set { m_TimeHistory = value; } }

        public string FilterTypeText => "5 Hz with 1/4 sec resolution";

        /// <summary>
        /// Reported by StatefulTimeFilter.DerivedLogInterval when no interval was set explicitly.
        /// </summary>
        public int DerivedLogInterval => 1000;
        #endregion

    }

    /// <summary>
    /// Pass-through strategy; its DerivedLogInterval of 0 makes StatefulTimeFilter treat the
    /// interval as not derived.
    /// </summary>
    public class NullTimeCorrectionFilter : ITimeCorrectionFilter
    { 
        #region Public Interface
        public long FilterTime(long time) => time;

        public TimeHistory TimeHistory { set {} }

        public string FilterTypeText => "No time correction being applied";

        public int DerivedLogInterval => 0;
        #endregion
    }

    public class StatefulTimeFilter : IStatefulTimeFilter
    {
        //log interval
        private int m_LogInterval = int.MinValue;
        /// <summary>
        /// Set by the LogInterval setter and cleared by SetLogIntervalUnspecified; the stored value
        /// reads int.MinValue until first set, so callers check LogIntervalSpecified first.
        /// </summary>
        private bool m_LogIntervalIsSet;

        /// <summary>
        /// Passed to every strategy FilterFactory builds here, so they read the same counts.
        /// </summary>
        private TimeHistory m_TimeHistory = new TimeHistory();
        private ITimeCorrectionFilter m_Filter;
        /// <summary>
        /// True until a recognised timing pattern fixes the strategy; after that the strategy is
        /// never replaced.
        /// </summary>
        private bool m_WaitToConfigureFilter = true;
        /// <summary>
        /// Marks the first call, which picks the initial strategy from the explicit interval.
        /// </summary>
        private bool m_IsFirstTime = true;

        #region Constructor

        public StatefulTimeFilter()
        {
            m_Filter = new NullTimeCorrectionFilter();
        }
        #endregion

        #region Public Interface
        public int LogInterval
        {
            get { return m_LogInterval; }
            set
            {
                m_LogInterval = value;
                m_LogIntervalIsSet = true;
            }
        }

        public bool LogIntervalSpecified => m_LogIntervalIsSet;

        /// <summary>
        /// An explicit interval wins; otherwise the strategy's value is used, e.g. 1000 for the
        /// quarter-second strategy and 0 for pass-through.
        /// </summary>
        public int DerivedLogInterval
        {
            get
            {             
                if (m_LogIntervalIsSet)
                {
                    return m_LogInterval;
                }

                if (m_Filter != null)
                {
                    return m_Filter.DerivedLogInterval;
                }

                return 0;
            }
        }

        /// <summary>
        /// True when the strategy supplies an interval above 0 or one was set explicitly.
        /// </summary>
        public bool DerivedLogIntervalSpecified
        {
            get
            {
                if (m_Filter != null && m_Filter.DerivedLogInterval > 0)
                {
                    return true;
                }

                if (m_LogIntervalIsSet)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Only the flag is cleared; LogInterval still returns the last value set.
        /// </summary>
        public void SetLogIntervalUnspecified()
        {
            m_LogIntervalIsSet = false;
        }

        public enum TimeCorrectionFilterType
        {
            NullCorrectionFilter = 0,
            Log200msCorrectionFilter,
            Log1000msCorrectionFilter,
            FiveHertzQuarterSecondResolutionTimeCorrectionFilter,
            FiveHertzOneSecondResolutionTimeCorrectionFilter,
            Forced200msCorrectionFilter,
            Forced1000msCorrectionFilter
        }

        /// <summary>
        /// The timing strategies get the supplied history; a value outside the enum falls through
        /// to NotSupportedException.
        /// </summary>
        public ITimeCorrectionFilter FilterFactory(TimeCorrectionFilterType filterType, TimeHistory timeHistory)
        {
            switch(filterType)
            {
                case TimeCorrectionFilterType.FiveHertzOneSecondResolutionTimeCorrectionFilter:
                    return new FiveHertzOneSecondResolutionTimeCorrectionFilter(timeHistory);
                case TimeCorrectionFilterType.FiveHertzQuarterSecondResolutionTimeCorrectionFilter:
                    return new FiveHertzQuarterSecondResolutionTimeCorrectionFilter(timeHistory);
                case TimeCorrectionFilterType.NullCorrectionFilter:
                    return new NullTimeCorrectionFilter();
                case TimeCorrectionFilterType.Forced1000msCorrectionFilter:
                    return new ForcedIntervalLogTimeCorrectionFilter(1000, timeHistory);
                case TimeCorrectionFilterType.Forced200msCorrectionFilter:
                    return new ForcedIntervalLogTimeCorrectionFilter(200, timeHistory);
                case TimeCorrectionFilterType.Log1000msCorrectionFilter:
                    return new LogTimeCorrectionFilter(1000, timeHistory);
                case TimeCorrectionFilterType.Log200msCorrectionFilter:
                    return new LogTimeCorrectionFilter(200, timeHistory);
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// The previous match count is read before AddTime, the strategy runs after AddTime so it
        /// sees this sample's counts, and Next is called only after it has produced its result.
        /// </summary>
        public long FilterTime(long time)
        {
            int timeMatches = m_TimeHistory.TimeMatches;
            m_TimeHistory.AddTime(time);     

            // Step from the history's previous time after this sample was added: 0 when this time
            // repeats it, 1000 for a whole-second step.
            long timeDifference = time - m_TimeHistory.PreviousTime;

            if (m_WaitToConfigureFilter)
            {
                if (m_IsFirstTime)
                {
                    // The first call must see pass-through and a count that went from 0 to 1;
                    // Trace.Assert reports otherwise but execution continues.
                    Trace.Assert(m_Filter is NullTimeCorrectionFilter);
                    Trace.Assert(m_TimeHistory.TimeMatches == 1);
                    Trace.Assert(timeMatches == 0);

                    // No interval or 200 starts with the quarter-second strategy, 1000 with the
                    // forced 1000 grid; any other value leaves pass-through.
                    if (!LogIntervalSpecified || LogInterval == 200)
                    {
                        m_Filter = FilterFactory(TimeCorrectionFilterType.FiveHertzQuarterSecondResolutionTimeCorrectionFilter, m_TimeHistory);
                    }
                    else if (LogInterval == 1000)
                    {
                        m_Filter = FilterFactory(TimeCorrectionFilterType.Forced1000msCorrectionFilter, m_TimeHistory);
                    }
                    m_IsFirstTime = false;
                }
                else if (!LogIntervalSpecified)
                {
                    // Without an explicit interval the stream decides, from repeated times and
                    // whole-second steps matched against the count before and after this sample.
                    if (timeDifference == 0)
                    {
                        // A count going from 2 to 3 on a repeated time under the quarter-second
                        // strategy switches to the 200 log strategy but keeps waiting.
                        if (m_TimeHistory.TimeMatches == 3 && timeMatches == 2
                            && m_Filter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
                        {
                            m_Filter = FilterFactory(TimeCorrectionFilterType.Log200msCorrectionFilter, m_TimeHistory);
                        }
                        else if (m_TimeHistory.TimeMatches == 6 && timeMatches == 5 && IsLogFilterWithInterval(200))
                        {
                            // A count going from 5 to 6 with the 200 log strategy in place
                            // confirms it and ends configuration.
                            m_WaitToConfigureFilter = false;
                        }
                    }
                    else if (timeDifference == 1000)
                    {
                        // A one-second step while the count stays 1 under the quarter-second
                        // strategy switches to pass-through for good.
                        if (m_TimeHistory.TimeMatches == 1 && timeMatches == 1
                            && m_Filter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
                        {
                            m_Filter = FilterFactory(TimeCorrectionFilterType.NullCorrectionFilter, m_TimeHistory);
                            m_WaitToConfigureFilter = false;
                        }
                        else if (m_TimeHistory.TimeMatches == 0 && timeMatches == 5 && IsLogFilterWithInterval(200))
                        {
                            // A one-second step that drops the count from 5 to 0 under the 200 log
                            // strategy switches to the one-second-resolution 5 Hz strategy.
                            m_Filter = FilterFactory(TimeCorrectionFilterType.FiveHertzOneSecondResolutionTimeCorrectionFilter, m_TimeHistory);
                            m_WaitToConfigureFilter = false;
                        }
                    }
                }
                else if (LogInterval == 200)
                {
                    // With interval 200 the same repeated-time rule applies, but configuration
                    // ends at once.
                    if (timeDifference == 0)
                    {
                        if (m_TimeHistory.TimeMatches == 3 && timeMatches == 2
                            && m_Filter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter)
                        {
                            m_Filter = FilterFactory(TimeCorrectionFilterType.Log200msCorrectionFilter, m_TimeHistory);
                            m_WaitToConfigureFilter = false;
                        }
                    }
                    else if (timeDifference == 250)
                    {
                        // A quarter-second step with count 1 after 1 or 2 keeps the quarter-second
                        // strategy for good.
                        if (m_TimeHistory.TimeMatches == 1
                            && m_Filter is FiveHertzQuarterSecondResolutionTimeCorrectionFilter
                            && (timeMatches == 1 || timeMatches == 2))
                        {
                            m_WaitToConfigureFilter = false;
                        }
                    }
                    else if (timeDifference == 1000)
                    {
                        if (timeMatches == 1 && m_Filter is NullTimeCorrectionFilter)
                        {
                            m_Filter = FilterFactory(TimeCorrectionFilterType.FiveHertzOneSecondResolutionTimeCorrectionFilter, m_TimeHistory);
                            m_WaitToConfigureFilter = false;
                        }
                    }
                }
                else if (LogInterval == 1000)
                {
                    if (timeDifference == 0)
                    {
                        // IsLogFilterWithInterval also accepts the forced 1000 grid, since it
                        // derives from LogTimeCorrectionFilter.
                        if (m_TimeHistory.TimeMatches == 2 && timeMatches == 1 && IsLogFilterWithInterval(1000))
                        {
                            m_WaitToConfigureFilter = false;
                        }
                    }
                    else if (timeDifference == 1000)
                    {
                        if (m_TimeHistory.TimeMatches == 1 && timeMatches == 1 && m_Filter is NullTimeCorrectionFilter)
                        {
                            m_WaitToConfigureFilter = false;
                        }
                    }
                }
                else if (!(m_Filter is NullTimeCorrectionFilter))
                {
                    // Any other explicit interval forces pass-through; configuration never ends in
                    // this branch, so the check repeats on every call.
                    m_Filter = FilterFactory(TimeCorrectionFilterType.NullCorrectionFilter, m_TimeHistory);
                }
            }

            var resultTime = m_Filter.FilterTime(time);
            m_TimeHistory.Next();

            return resultTime;
        }

        /// <summary>
        /// Names the strategy currently in force, which can change until configuration ends.
        /// </summary>
        public string FilterType => m_Filter.FilterTypeText;

        #endregion

        /// <summary>
        /// True only for a LogTimeCorrectionFilter, or subclass, whose LogInterval equals the
        /// argument.
        /// </summary>
        private bool IsLogFilterWithInterval(int logInterval)
        {
            var logFilter = m_Filter as LogTimeCorrectionFilter;
            return logFilter != null && logFilter.LogInterval == logInterval;
        }
    }

    /// <summary>
    /// Records an explicit interval but never derives one, and returns times unchanged.
    /// </summary>
    public class NullStatefulTimeFilter : IStatefulTimeFilter 
    {
        private int m_LogInterval = 0;
        private bool m_LogIntervalIsSet = false;

        public int LogInterval
        {
            get { return m_LogInterval; }
            set
            {
                m_LogInterval = value;
                m_LogIntervalIsSet = true;
            }
        }

        public bool LogIntervalSpecified => m_LogIntervalIsSet;

        /// <summary>
        /// 0 even when LogInterval was set, unlike StatefulTimeFilter.
        /// </summary>
        public int DerivedLogInterval => 0;

        public bool DerivedLogIntervalSpecified => false;

        public void SetLogIntervalUnspecified()
        {
            m_LogIntervalIsSet = false;
        }

        public long FilterTime(long time) => time;
        public string FilterType => "NullTimeFilter";

    }

    public class StatefulTimeFilterFactory
    {
        /// <summary>
        /// True gives the adaptive filter; false gives the pass-through one.
        /// </summary>
        public static IStatefulTimeFilter CreateFilter(bool useFilter)
        {
            if (useFilter)
            {
                return new StatefulTimeFilter();
            }
            else
            {
                return new NullStatefulTimeFilter();
            }
        }
    }
}
