/*
 * Post-processes a buffered header on/off status stream so that, around each header transition,
 * the recorded section statuses are forced to the recording-off member. DataValue must be assigned
 * first, because it attaches a TimeIndexer to the status stream. Each AddSectionStatusDataValue
 * call attaches an indexer with the same offset to a section stream. Filter runs on each
 * exit-filter pass of the time shifter and compares the indexer's current status with the one it
 * saw on the previous call. On a change it finds where the new run began and rewrites the section
 * instances in the off window before it or the on window after it.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.SpatialTools.Dynamics 
{

    /// <summary>
    /// Transition Filter for multi section on/off transitions. 
    /// </summary>
    public class MultiSectionTransitionFilter : IDataExitFilter
    {
        #region Private Members
        /// <summary>
        /// Slack in milliseconds added to indexer offsets and window bounds, and subtracted when
        /// searching for the first section instance at a transition; with the default delays an off
        /// window spans 2100 ms and an on window 1900 ms.
        /// </summary>
        private const int TransitionTimeTolerance = 100;

        /// <summary>
        /// Pairs one section status stream with the indexer added to it, so OffTransitionDelay can
        /// update that indexer's offset later.
        /// </summary>
        protected class SectionStatus
        {
            public DataValue dvSectionStatus;
            public TimeIndexer tiSectionStatus;
        }

        /// <summary>
        /// One entry per AddSectionStatusDataValue call, in call order; adding the same stream
        /// twice gives two entries, and it is processed twice per transition.
        /// </summary>
        private readonly List<SectionStatus> _dvSectionStatus = new List<SectionStatus>();

        private DataValue _dvStatus;
        /// <summary>
        /// Status instance seen by the previous Filter call; transitions are detected only against
        /// it, so the first non-null instance only seeds it.
        /// </summary>
        private DataValueInstance _lastDviStatus;
        /// <summary>
        /// Indexer on the status stream; it stays null until DataValue is set, so Filter must not
        /// run before that.
        /// </summary>
        private TimeIndexer _timeIndexer;
        private IHarvestDataFilter _harvestDataFilter;
        /// <summary>
        /// End of the on window for the last off-to-on transition handled by Filter. At the next on
        /// transition, sections whose current indexed instance is not later than this are left
        /// alone. It starts at long.MinValue, so the first on transition processes every section
        /// that has a current value.
        /// </summary>
        private long _lastTransitionOnTargetTime = long.MinValue;
        private int _offTransitionDelay = 2000;

        /// <summary>
        /// Delegate instances over the static helpers at the end of the class.
        /// </summary>
        private readonly CheckStatus _checkHeaderStatusOff = new CheckStatus(CheckHeaderStatusOffDelegate);
        private readonly CheckStatus _checkHeaderStatusOn = new CheckStatus(CheckHeaderStatusOnDelegate);
        private readonly SetStatus _setSectionStatusOff = new SetStatus(SetSectionStatusOffDelegate);

        /// <summary>
        /// Strategy for choosing where a section scan starts; Filter and ScanEntries always pass
        /// SearchForIndex.
        /// </summary>
        private delegate int GetSectionStartIndex(SectionStatus section, Int64 targetTime);

        private static readonly EnumerationMember DtiHeaderStatusOn = DefinedTypeEnumerationInstanceList.dtiHeaderStatusOn;
        private static readonly EnumerationMember DtiRecordingStatusOff = DefinedTypeEnumerationInstanceList.dtiRecordingStatusOff;
        #endregion

        /// <summary>
        /// OnTransitionDelay defaults to 2000 ms, the same as the off delay field.
        /// </summary>
        public MultiSectionTransitionFilter()
        {
            OnTransitionDelay = 2000;
            this._harvestDataFilter = null;
        }

        public int OnTransitionDelay
        {
            get;
            set;
        }

        public int OffTransitionDelay
        {
            get
            {
                return _offTransitionDelay;
            }
            set
            {
                _offTransitionDelay = value;

                // Recomputes the indexer offset: delay plus tolerance, plus the harvest filter's
                // time shift and its log interval in ms when a filter with both is present. The
                // result goes to the status indexer and to every section indexer already added, so
                // indexers created before and after a change follow the same rule. Example:
                // setting 3000 with no harvest filter gives 3100 ms on each indexer.
                int timeIndexerTime;
                if (null != _harvestDataFilter && null != _harvestDataFilter.DataValue && null != _harvestDataFilter.LogInterval)
                {
                    timeIndexerTime = _offTransitionDelay + TransitionTimeTolerance +
                                             _harvestDataFilter.DataValue.TimeShift +
                                             (int)_harvestDataFilter.LogInterval.GetValue(UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["ms"]);
                }
                else
                {
                    timeIndexerTime = _offTransitionDelay + TransitionTimeTolerance;
                }
                // The status indexer exists only after DataValue has been set.
                if (null != _timeIndexer)
                {
                    _timeIndexer.Time = timeIndexerTime;
                }
                foreach (SectionStatus sectionStatus in _dvSectionStatus)
                {
                    sectionStatus.tiSectionStatus.Time = timeIndexerTime;
                }
            }
        }

        public DataValue DataValue
        {
            get { return _dvStatus; }
            set
            {
                // The first assignment stores the stream and creates its indexer with the current
                // off delay; assigning the same instance again does nothing, and any other
                // instance throws.
                if (null == _dvStatus)
                {
                    _dvStatus = value;
                    if (null != _harvestDataFilter && null != _harvestDataFilter.DataValue && null != _harvestDataFilter.LogInterval)
                    {
                        _timeIndexer = _dvStatus.AddTimeIndexer(_offTransitionDelay + TransitionTimeTolerance +
                                         _harvestDataFilter.DataValue.TimeShift +
                                         (int)_harvestDataFilter.LogInterval.GetValue(
                                                UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["ms"]));
                    }
                    else
                    {
                        _timeIndexer = _dvStatus.AddTimeIndexer(_offTransitionDelay + TransitionTimeTolerance);
                    }
                }
                else if (value != _dvStatus)
                {
                    throw new System.ApplicationException(SpatialTools.FilterAssigned);
                }
            }
        }

        public MultiVariableTimeShifter TimeShifter
        {
            get;
            set;
        }

        /// <summary>
        /// Registers a section status stream to be rewritten at transitions and gives it an indexer
        /// under the same offset rule as the status indexer. The off delay in force at this call is
        /// used, and later OffTransitionDelay changes update it.
        /// </summary>
        public void AddSectionStatusDataValue(DataValue dvSectionStatus)
        {
            SectionStatus sectionStatus = new SectionStatus();
            sectionStatus.dvSectionStatus = dvSectionStatus;
            if (null != _harvestDataFilter && null != _harvestDataFilter.DataValue && null != _harvestDataFilter.LogInterval)
            {
                sectionStatus.tiSectionStatus = sectionStatus.dvSectionStatus.AddTimeIndexer(
                                     _offTransitionDelay + TransitionTimeTolerance + _harvestDataFilter.DataValue.TimeShift +
                                     (int)_harvestDataFilter.LogInterval.GetValue(UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["ms"]));
            }
            else
            {
                sectionStatus.tiSectionStatus = sectionStatus.dvSectionStatus.AddTimeIndexer(_offTransitionDelay + TransitionTimeTolerance);
            }
            _dvSectionStatus.Add(sectionStatus);
         }

        #region IDataFilter Members

        /// <summary>
        /// Always returns true, so it never makes RunExitFilters report failure; its only effect is
        /// to rewrite section instances in place.
        /// </summary>
        public bool Filter()
        {
            DataValueInstance dviStatus = _timeIndexer.CurrentValue;
            DataValueInstance dviStatusNext = _timeIndexer.NextValue;

            // A null current value, or the same instance as last time, means there is no new
            // status to compare.
            if (dviStatus != null && dviStatus != _lastDviStatus)
            {
                // the first data instance is not meaningful in statistics
                if (_lastDviStatus != null)
                {
                    // Statuses are compared as header-on versus anything else, so a change between
                    // two members that are not on is not a transition.
                    if (_checkHeaderStatusOn(_lastDviStatus) != _checkHeaderStatusOn(dviStatus))
                    {
                        // Current status has changed from last known status, find transition point
                        Int64 transPointTime = dviStatus.Time;
                        // Walks back from the indexer's position while instances still differ from
                        // the last known status, so transPointTime ends at the first instance of
                        // the new run. Example: last status off, indices 5 to 7 on at 1000, 1200
                        // and 1400 ms, current index 7. The loop visits 7, 6 and 5 and stops at
                        // index 4, which is off, leaving transPointTime at 1000.
                        int index = _timeIndexer.CurrentIndex;
                        DataValueInstance dvi = _dvStatus.DataValueInstances[index];
                        while (dvi != null && _checkHeaderStatusOn(_lastDviStatus) != _checkHeaderStatusOn(dvi) && index >= 0)
                        {
                            transPointTime = dvi.Time;
                            index--;

                            if (index < 0) break;

                            dvi = _dvStatus.DataValueInstances[index];
                        }

                        // An on-to-off change rewrites the window before the transition point.
                        // With the default 2000 ms off delay, a transition at 10000 ms gives a
                        // target of 7900, and section instances from about 9900 back to 7900 are
                        // forced off.
                        if (_checkHeaderStatusOff(dviStatus))
                        {
                            Int64 transitionOffTargetTime = transPointTime - (_offTransitionDelay + TransitionTimeTolerance);
                            ForceSectionStatusOffDuringOnOffTransistion(new GetSectionStartIndex(SearchForIndex), transPointTime, transitionOffTargetTime);
                        }
                        else
                        {
                            // An off-to-on change rewrites the window after the point. With the
                            // default 2000 ms on delay, a transition at 10000 ms gives 11900, and
                            // section instances from the first one at or after 9900 up to, but not
                            // including, 11900 are forced off.
                            Int64 transitionOnTargetTime = transPointTime + (OnTransitionDelay - TransitionTimeTolerance);
                            ForceSectionStatusOffDuringOffOnTransition(new GetSectionStartIndex(SearchForIndex), transPointTime, transitionOnTargetTime);
                            // Remembered so that the next on transition skips sections whose
                            // current value is not past this window.
                            _lastTransitionOnTargetTime = transitionOnTargetTime;
                        }
                    }
                }
            }
            // Updated even when null, so a null between two statuses makes the next non-null one
            // only a new baseline.
            _lastDviStatus = dviStatus;
            return true;
        }

        /// <summary>
        /// Alternative start strategy that takes the section indexer's current position and ignores
        /// the target time.
        /// </summary>
        private int GetIndexerCurrentIndex(SectionStatus section, Int64 targetTime)
        {
            return section.tiSectionStatus.CurrentIndex;
        }

        /// <summary>
        /// Linear scan for the first non-null section instance whose time is at least targetTime
        /// minus the tolerance. It returns 0 when none qualifies or the list is empty, so callers
        /// then start at the first instance. Example: target 10000 selects the first instance at
        /// 9900 or later.
        /// </summary>
        private int SearchForIndex(SectionStatus section, Int64 targetTime)
        {
            int index = 0;
            for (int i = 0; i < section.dvSectionStatus.DataValueInstances.Count; i++)
            {
                DataValueInstance dvi = section.dvSectionStatus.DataValueInstances[i];
                if (dvi != null && dvi.Time >= targetTime - TransitionTimeTolerance)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        private void ForceSectionStatusOffDuringOffOnTransition(GetSectionStartIndex getSectionStartIndex, Int64 currentTransitionOnTime, Int64 transitionOnTargetTime)
        {
            foreach (SectionStatus section in _dvSectionStatus)
            {
                // Sections with no current indexed value, or whose current value lies within the
                // last processed on window, are skipped.
                if (section.tiSectionStatus.CurrentValue != null && section.tiSectionStatus.CurrentValue.Time > _lastTransitionOnTargetTime)
                {
                    // We need to look into previous transition on/off times to set them
                    // back to off. It is possible that there were multiple transitions,
                    // so only taking the last one is not good enough.
                    int valueIndex = getSectionStartIndex(section, currentTransitionOnTime);
                    // Moves forward past null slots to the first usable instance at or after the
                    // start index.
                    int count = section.dvSectionStatus.DataValueInstances.Count;
                    DataValueInstance dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                    while (dvi == null)
                    {
                        if (valueIndex >= count - 1) break;
                        valueIndex++;
                        dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                    }

                    // Forces each non-null instance off while it is earlier than the target,
                    // moving forward and skipping nulls.
                    while (dvi.Time < transitionOnTargetTime && valueIndex < count - 1)
                    {
                        _setSectionStatusOff(dvi);
                        valueIndex++;
                        dvi = section.dvSectionStatus.DataValueInstances[valueIndex];

                        while (dvi == null && valueIndex < count - 1)
                        {
                            valueIndex++;
                            dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart for on-to-off changes: it starts at the same search index and moves
        /// backward, so the instance at the start index is itself forced off when its time falls
        /// within the window.
        /// </summary>
        private void ForceSectionStatusOffDuringOnOffTransistion(GetSectionStartIndex getSectionStartIndex, Int64 currentTransitionOffTime, Int64 transitionOffTargetTime)
        {
            foreach (SectionStatus section in _dvSectionStatus)
            {
                int valueIndex = getSectionStartIndex(section, currentTransitionOffTime);
                int count = section.dvSectionStatus.DataValueInstances.Count;
                // The empty-list guard matters because the search returns 0 even when there are no
                // instances.
                if (valueIndex >= 0 && count > 0)
                {
                    DataValueInstance dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                    // Steps back over null slots toward index 0.
                    while (dvi == null)
                    {
                        if (valueIndex <= 0) break;
                        valueIndex--;
                        dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                    }
                    // Rewrites instances from the start back to the first one earlier than the
                    // target, skipping nulls, and stops after index 0.
                    while (dvi.Time >= transitionOffTargetTime)
                    {
                        _setSectionStatusOff(dvi);
                        valueIndex--;
                        if (valueIndex < 0) break;
                        dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                        while (dvi == null && valueIndex > 0)
                        {
                            valueIndex--;
                            dvi = section.dvSectionStatus.DataValueInstances[valueIndex];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Batch pass over the status stream up to maxTime that applies the same section rewrites
        /// at each change between consecutive non-null statuses, using each instance's own time as
        /// the transition point. Here the on window ends at that time plus OnTransitionDelay plus
        /// the tolerance, e.g. 10000 + 2100 = 12100 with defaults, and _lastTransitionOnTargetTime
        /// is not updated.
        /// </summary>
        private void ScanEntries(Int64 maxTime)
        {
            int index = 0;
            int count = _dvStatus.DataValueInstances.Count;
            DataValueInstance dviStatus = _dvStatus.DataValueInstances[index];
            while (dviStatus == null && index < count - 1)
            {
                index++;
                dviStatus = _dvStatus.DataValueInstances[index];
            }

            if (dviStatus != null)
            {
                DataValueInstance lastDviStatus = null;
                while (dviStatus.Time <= maxTime && index < count - 1)
                {
                    if (lastDviStatus != null)
                    {
                        if (_checkHeaderStatusOn(dviStatus) != _checkHeaderStatusOn(lastDviStatus))
                        {
                            // Current status has changed from last known status, find transition point
                            if (_checkHeaderStatusOn(dviStatus))
                            {
                                Int64 transitionOnTargetTime = dviStatus.Time + (OnTransitionDelay + TransitionTimeTolerance);
                                ForceSectionStatusOffDuringOffOnTransition(new GetSectionStartIndex(SearchForIndex), dviStatus.Time, transitionOnTargetTime);
                            }
                            else
                            {
                                Int64 transitionOffTargetTime = dviStatus.Time - (_offTransitionDelay + TransitionTimeTolerance);
                                ForceSectionStatusOffDuringOnOffTransistion(new GetSectionStartIndex(SearchForIndex), dviStatus.Time, transitionOffTargetTime);
                            }
                        }
                    }
                    lastDviStatus = dviStatus;
                    index++;
                    dviStatus = _dvStatus.DataValueInstances[index];
                    while (dviStatus == null && index < count - 1)
                    {
                        index++;
                        dviStatus = _dvStatus.DataValueInstances[index];
                    }
                    if (null == dviStatus) break;
                }
            }
        }
        #endregion

        #region IDataExitFilter Members
        /// <summary>
        /// Reports no dependencies, so AddExitFilter appends it after the filters already
        /// registered.
        /// </summary>
        public bool IsDependantOn(IDataFilter dataFilter)
        {
            return false;
        }

        /// <summary>
        /// Nothing to release when the time shifter closes.
        /// </summary>
        public void Complete()
        {
        }
        #endregion

        #region Status Delegates
        // helper methods
        static private bool CheckHeaderStatusOnDelegate(DataValueInstance dvi)
        {
            // The cast requires every status value to implement IDefinedTypeValue; any other value
            // type throws InvalidCastException.
            EnumerationMember em = ((IDefinedTypeValue)dvi.Value).EnumerationMember;
            return (em == DtiHeaderStatusOn);
        }
        static private bool CheckHeaderStatusOffDelegate(DataValueInstance dvi)
        {
            EnumerationMember em = ((IDefinedTypeValue)dvi.Value).EnumerationMember;
            return (em != DtiHeaderStatusOn);
        }
        /// <summary>
        /// Overwrites the enumeration member of the buffered instance's value in place, so the
        /// change is seen by anything that later reads that section instance.
        /// </summary>
        static private void SetSectionStatusOffDelegate(DataValueInstance dvi)
        {
            ((IDefinedTypeValue)dvi.Value).EnumerationMember = DtiRecordingStatusOff;
        }
        #endregion
    }
}
