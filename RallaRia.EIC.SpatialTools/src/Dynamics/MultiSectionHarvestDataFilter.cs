/*
 * Moves harvest mass away from logged points that should not carry it and spreads it onto later
 * valid points, so the mass is redistributed instead of dropped. Points are rejected when no
 * section is on, the machine moves too slowly, or X or Y is missing, and mass above a maximum
 * yield per area is also removed. Each Filter call reads the newest incoming values through time
 * indexers and moves rejected or excess mass into an accumulator. It then adds a share of that
 * accumulator to the outgoing cached harvest, capped at 1.5 times a rolling average. Harvest,
 * distance, X, Y and at least one section must be assigned before Filter runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    public class MultiSectionHarvestDataFilter : IDataExitFilter, IDataFilter, IHarvestDataFilter
    {
        /// <summary>
        /// Backfill delay in milliseconds; the constructor wraps it with the ms unit, and it sets
        /// both the delay of every time indexer and the upper bound of the expected backfill count.
        /// </summary>
        public static readonly int InitialBackFillDelay = 15000;

        //====================================================================================================
        // Statics

        static readonly EnumerationMember _dtiRecordingStatusOff = DefinedTypeEnumerationInstanceList.dtiRecordingStatusOff;

        /// <summary>
        /// Units are looked up by symbol once, when the class is first used, and shared by all
        /// instances.
        /// </summary>
        static readonly UnitOfMeasure _msUom = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        static readonly UnitOfMeasure _secUom = UnitSystemManager.Instance.UnitOfMeasures["sec"];
        static readonly UnitOfMeasure _cmUom = UnitSystemManager.Instance.UnitOfMeasures["cm"];
        static readonly UnitOfMeasure _mphUom = UnitSystemManager.Instance.UnitOfMeasures["mi1hr-1"];
        static readonly UnitOfMeasure _lbperacUom = UnitSystemManager.Instance.UnitOfMeasures["lb1ac-1"];
        static readonly UnitOfMeasure _ft2Uom = UnitSystemManager.Instance.UnitOfMeasures["ft2"];

        //====================================================================================================
        // Members

        private const double _zeroTolerance = 0.0000000001;

        /// <summary>
        /// Stays null until the first AddSection call; ComputeStatusOnWidth and GetCompositeStatus
        /// iterate it directly, so Filter needs at least one section.
        /// </summary>
        private List<Section> _sections;

        /// <summary>
        /// Areas at or below one square foot are treated as too small to judge yield, and
        /// YieldPerAreaOutOfRange then discards the whole harvest value.
        /// </summary>
        private readonly INumber _minArea;

        /// <summary>
        /// Mass taken from rejected or capped points and waiting to be dispersed; null or
        /// null-valued means nothing is pending.
        /// </summary>
        private INumber _accumulator;
        private RepresentationConversionItem _areaConversion;
        private INumber _averageAccumulator;
        /// <summary>
        /// Width of the rolling-average window in the units of DataValueInstance.Time; CalcAverage
        /// drops entries older than this relative to the newest one.
        /// </summary>
        private int _averageQueueTimeLength = 20 * 1000;
        private INumber _backFillDelay;
        private bool _completeCalled;
        /// <summary>
        /// Kept between 1 and _maxExpectedBackFillInstances; each rejected point lowers it and each
        /// accepted point raises it, and CalcDispersal releases a larger share as it falls.
        /// </summary>
        private int _currentExpectedBackFillInstances;
        private INumber _dispersalPooledNumber;
        /// <summary>
        /// With _power, this shapes the dispersal share: the multiplier is 1 / ((n + _divisor - 1)
        /// / _divisor) ^ _power for a count n.
        /// </summary>
        private double _divisor = 12;
        private TimeIndexer _distanceTimeIndexer;
        private DataValue _dvDistance;
        private DataValue _dvHarvest;
        /// <summary>
        /// Last incoming harvest instance seen, so the same instance is judged only once even when
        /// Filter runs again before a new one arrives.
        /// </summary>
        private DataValueInstance _dviLastHarvest;
        private DataValueInstance _dviLastHarvestOutgoing;
        private DataValue _dvX;
        private DataValue _dvY;
        private UnitOfMeasure _harvestAccumulatorQueueSourceUnitOfMeasure;
        private TimeIndexer _harvestTimeIndexer;
        private INumber _logInterval;
        private int _maxExpectedBackFillInstances;
        private INumber _maxHarvestPerArea;
        /// <summary>
        /// Default cap used when MaxHarvestPerArea is set to null.
        /// </summary>
        private readonly INumber _maxHarvestPerAreaDefault = new BaseNumber(100000, _lbperacUom);
        private INumber _minDistCheck;
        private INumber _minSpeed;
        private MultiVariableTimeShifter _mvts;
        /// <summary>
        /// Reused scratch number for the outgoing harvest plus dispersal, so Filter does not
        /// allocate on every call.
        /// </summary>
        private readonly INumber _newHarvestPooledNumber = new BaseNumber();
        private double _power = 1.5;
        private TimeIndexer _xTimeIndexer;
        private TimeIndexer _yTimeIndexer;
        private readonly INumber _averagePooledNumber = new BaseNumber();

        /// <summary>
        /// The time and value queues are parallel: entry i of one matches entry i of the other, and
        /// both are always enqueued and dequeued together.
        /// </summary>
        private readonly Queue _harvestAccumulatorTimeQueue = new Queue(20, 5);

        private readonly Queue _harvestAccumulatorValueQueue = new Queue(20, 5);

        //====================================================================================================
        // Constructor

        public MultiSectionHarvestDataFilter()
        {
            _logInterval = new BaseNumber(1, _secUom);
            // Setting the target unit to the source unit makes TargetValue return the value in
            // seconds.
            _logInterval.TargetUnitOfMeasure = _logInterval.SourceUnitOfMeasure;

            _minSpeed = new BaseNumber(0.05, _mphUom);
            _minSpeed.TargetUnitOfMeasure = _minSpeed.SourceUnitOfMeasure;

            _maxHarvestPerArea = _maxHarvestPerAreaDefault;

            _minArea = new BaseNumber(1, _ft2Uom);
            _backFillDelay = new BaseNumber(InitialBackFillDelay, _msUom);

            // Expressing the delay in the log-interval unit lets CalcMaxBackFillInstances divide
            // the two directly: 15000 ms becomes 15 sec.
            _backFillDelay.TargetUnitOfMeasure = _logInterval.TargetUnitOfMeasure;

            // With the defaults this gives 15 / 1 = 15 expected backfill instances, and the
            // current count starts at that maximum.
            CalcMaxBackFillInstances();

            // Defaults give 1 sec × 0.05 mph, about 2.24 cm travelled per log interval.
            CalcMinDistCheck();
        }

        //====================================================================================================
        // Methods

        private void CalcMaxBackFillInstances()
        {
            // The quotient is only correct while both numbers share a target unit, which the
            // constructor sets up before this call; CreateIndexers later switches the delay's
            // target to ms.
            _maxExpectedBackFillInstances = (int)(_backFillDelay.TargetValue / _logInterval.TargetValue);
            _currentExpectedBackFillInstances = _maxExpectedBackFillInstances;
        }

        private void CalcMinDistCheck()
        {
            // Converting to cm gives IsSpeedTooSlow a distance to compare each logged distance
            // against.
            _minDistCheck = BaseNumber.Multiply(_logInterval, _minSpeed, true);
            _minDistCheck.TargetUnitOfMeasure = _cmUom;
        }

        /// <summary>
        /// Lets the section logic read status either from each section's time indexer (the incoming
        /// value) or from the status DataValue's cached value (the outgoing value), using the same
        /// code.
        /// </summary>
        protected delegate DataValueInstance GetSectionStatusValue(Section section);

        private DataValueInstance GetCurrentSectionStatusValue(Section section)
        {
            return section.TimeIndexer.CurrentValue;
        }

        private DataValueInstance GetCachedSectionStatusValue(Section section)
        {
            return section.StatusDataValue.CachedValue;
        }

        /// <summary>
        /// One header section, described by its centre offset and width, plus the status input that
        /// says whether it is recording.
        /// </summary>
        protected class Section
        {
            // Data Inputs

            public DataValue StatusDataValue;
            public INumber Offset;

            // Other Data

            public TimeIndexer TimeIndexer;

            // Constructor

            public Section(INumber width, INumber offset, DataValue status)
            {
                Width = width;
                Offset = offset;
                StatusDataValue = status;
            }

            // Generate Values L and R from Offset & Width

            public INumber Left
            {
                get
                {
                    // Left edge is the offset minus half the width; for a 3 m section at offset 1
                    // m this is -0.5 m.
                    return Offset.Subtract((INumber)BaseNumber.Divide(Width, 2));
                }
            }

            public INumber Right
            {
                get
                {
                    // Right edge is the offset plus half the width; for the same 3 m section at
                    // offset 1 m this is 2.5 m.
                    return Offset.Add((INumber)BaseNumber.Divide(Width, 2));
                }
            }

            public INumber Width;
        }

        public void AddSection(INumber width, INumber offset, DataValue status)
        {
            if (_sections == null)
            {
                _sections = new List<Section>();
            }

            // Sections are kept in insertion order, and Filter visits them in that order.
            _sections.Add(new Section(width, offset, status));

            INumber smallLeft = null;
            INumber bigRight = null;

            foreach (Section section in _sections)
            {
                if (smallLeft == null)
                {
                    smallLeft = section.Left;
                }

                if (bigRight == null)
                {
                    bigRight = section.Right;
                }

                if (NorvaZo.GreaterThanOrEqual(section.Right, smallLeft))
                {
                    bigRight = section.Right;
                }

                if (NorvaZo.LessThanOrEqual(section.Left, bigRight))
                {
                    smallLeft = section.Left;
                }
            }

            // Gives the new section its status time indexer; indexers that already exist are left
            // as they are.
            CreateIndexers();
        }

        public DataValue DataValueDistance
        {
            get
            {
                return _dvDistance;
            }

            set
            {
                // Each input can be assigned once; assigning the same instance again is accepted
                // silently, while a different instance throws.
                if (_dvDistance == null)
                {
                    _dvDistance = value;

                    // Indexers are created as soon as each input arrives, so inputs can be
                    // assigned in any order.
                    CreateIndexers();
                }
                else
                {
                    if (!ReferenceEquals(value, _dvDistance))
                    {
                        throw new ApplicationException(SpatialTools.FilterAssigned);
                    }
                }
            }
        }

        public INumber LogInterval
        {
            get
            {
                return _logInterval;
            }

            set
            {
                // Updates the minimum-distance threshold for the new interval; the expected
                // backfill counts are not recalculated here.
                _logInterval = value;
                CalcMinDistCheck();
            }
        }

        public INumber MaxHarvestPerArea
        {
            get
            {
                return _maxHarvestPerArea;
            }

            set
            {
                // Null restores the default of 100000 lb/ac instead of leaving the filter without
                // a cap.
                if (value == null)
                {
                    _maxHarvestPerArea = _maxHarvestPerAreaDefault;
                }
                else
                {
                    _maxHarvestPerArea = value;
                }
            }
        }

        public DataValue DataValueX
        {
            get
            {
                return _dvX;
            }

            set
            {
                if (_dvX == null)
                {
                    _dvX = value;

                    CreateIndexers();
                }
                else
                {
                    if (!ReferenceEquals(value, _dvX))
                    {
                        throw new ApplicationException(SpatialTools.FilterAssigned);
                    }
                }
            }
        }

        public DataValue DataValueY
        {
            get
            {
                return _dvY;
            }

            set
            {
                if (_dvY == null)
                {
                    _dvY = value;

                    CreateIndexers();
                }
                else
                {
                    if (!ReferenceEquals(value, _dvY))
                    {
                        throw new ApplicationException(SpatialTools.FilterAssigned);
                    }
                }
            }
        }

        public DataValue DataValue
        {
            get
            {
                return _dvHarvest;
            }

            set
            {
                if (_dvHarvest == null)
                {
                    _dvHarvest = value;

                    CreateIndexers();
                }
                else
                {
                    if (!ReferenceEquals(_dvHarvest, value))
                    {
                        throw new ApplicationException(SpatialTools.FilterAssigned);
                    }
                }
            }
        }

        public MultiVariableTimeShifter TimeShifter
        {
            get
            {
                return _mvts;
            }

            set
            {
                _mvts = value;
            }
        }

        private void CreateIndexers()
        {
            // The indexer delay must be in milliseconds; with the default this yields 15000.
            _backFillDelay.TargetUnitOfMeasure = _msUom;
            int backfillDelay = (int)_backFillDelay.TargetValue;

            // Each indexer is created once, and only after its input exists, so repeated calls
            // from the setters and AddSection are harmless.
            if ((_harvestTimeIndexer == null) && (_dvHarvest != null))
            {
                _harvestTimeIndexer = _dvHarvest.AddTimeIndexer(backfillDelay);
            }

            if (_sections != null)
            {
                foreach (Section section in _sections)
                {
                    if ((section.TimeIndexer == null) && (section.StatusDataValue != null))
                    {
                        section.TimeIndexer = section.StatusDataValue.AddTimeIndexer(backfillDelay);
                    }
                }
            }

            if ((_distanceTimeIndexer == null) && (_dvDistance != null))
            {
                _distanceTimeIndexer = _dvDistance.AddTimeIndexer(backfillDelay);
            }

            if ((_xTimeIndexer == null) && (_dvX != null))
            {
                _xTimeIndexer = _dvX.AddTimeIndexer(backfillDelay);
            }

            if ((_yTimeIndexer == null) && (_dvY != null))
            {
                _yTimeIndexer = _dvY.AddTimeIndexer(backfillDelay);
            }
        }

        /// <summary>
        /// Sums the widths of the sections whose status is On, for example 3 m and 2 m give 5 m,
        /// and returns null when none are on. The first width is cloned so that AddInPlace never
        /// changes a section's own Width.
        /// </summary>
        protected INumber ComputeStatusOnWidth(GetSectionStatusValue getSectionStatusValue)
        {
            INumber returnValue = null;

            foreach (Section section in _sections)
            {
                DataValueInstance dviSectionStatus = getSectionStatusValue(section);

                if (dviSectionStatus != null && ((DefinedTypeValue)dviSectionStatus.Value).EnumerationMember == DefinedTypeEnumerationInstanceList.dtiRecordingStatusOn)
                {
                    if (returnValue == null)
                    {
                        returnValue = (INumber)section.Width.Clone();
                    }
                    else
                    {
                        returnValue.AddInPlace(section.Width);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns true as soon as any section reports On; an empty status or all-off sections give
        /// false.
        /// </summary>
        protected bool GetCompositeStatus(GetSectionStatusValue getSectionStatusValue)
        {
            bool returnValue = false;

            foreach (Section section in _sections)
            {
                DataValueInstance dviSectionStatus = getSectionStatusValue(section);

                if (dviSectionStatus != null && ((DefinedTypeValue)dviSectionStatus.Value).EnumerationMember == DefinedTypeEnumerationInstanceList.dtiRecordingStatusOn)
                {
                    returnValue = true;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns null when the distance value is null or no section is on; otherwise it returns
        /// distance × active width as an area. The caller must pass a non-null distance instance.
        /// </summary>
        protected INumber CalcArea(DataValueInstance dviDistance, GetSectionStatusValue getSectionStatusValue)
        {
            INumber returnValue = null;

            // an area can only be calculated if the distance traveled is defined
            INumber numDistTraveled = (INumber)dviDistance.Value;

            if (!NorvaZo.IsNull(numDistTraveled))
            {
                // Get width from all the active sections
                INumber width = ComputeStatusOnWidth(getSectionStatusValue);

                if (!NorvaZo.IsNull(width))
                {
                    // Convert distance+width to area based on the representation system of each sections
                    if (_areaConversion == null)
                    {
                        VariableRepresentation distanceVarRepresentation = RepresentationInstanceList.vrDistanceTraveled;
                        VariableRepresentation widthVarRepresentation = RepresentationInstanceList.vrSectionWidth;

                        if (numDistTraveled is IVariableNumber)
                        {
                            distanceVarRepresentation = (VariableRepresentation)((IVariableNumber)numDistTraveled).Representation;
                        }

                        if (width is IVariableNumber)
                        {
                            widthVarRepresentation = (VariableRepresentation)((IVariableNumber)width).Representation;
                        }

                        _areaConversion = new RepresentationConversionItem(distanceVarRepresentation, widthVarRepresentation, RepresentationInstanceList.vrTaskArea, MultiplierIdentityOperation.Multiply);
                    }

                    returnValue = _areaConversion.Convert(numDistTraveled, width);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Control runs in a fixed order: judge the new incoming harvest, update the rolling
        /// average, disperse accumulated mass onto the outgoing cached harvest, and then judge the
        /// outgoing value itself. The method always returns true.
        /// </summary>
        public bool Filter()
        {
            bool compositeStatus = GetCompositeStatus(GetCurrentSectionStatusValue);

            DataValueInstance dviHarvest = _harvestTimeIndexer.CurrentValue;
            DataValueInstance dviDistance = _distanceTimeIndexer.CurrentValue;
            DataValueInstance dviX = _xTimeIndexer.CurrentValue;
            DataValueInstance dviY = _yTimeIndexer.CurrentValue;

            if (dviHarvest != null)
            {
                // An instance equal to the last one seen has already been judged, so only the
                // average and dispersal steps run for it.
                if (!ReferenceEquals(dviHarvest, _dviLastHarvest))
                {
                    // new harvest incomming

                    bool discardOutOfBoundaryHarvest = !CheckSourcePointValidity(compositeStatus, dviDistance, dviHarvest, dviX, dviY);

                    if (discardOutOfBoundaryHarvest)
                    {
                        // forget all about points that don't meet conditions, e.g. outside of boundaries, etc.
                        INumber nmbHarvest = dviHarvest.Value as INumber;

                        if (!NorvaZo.IsNull(nmbHarvest))
                        {
                            // The whole mass goes to the accumulator before the value is zeroed
                            // and nulled, so the rejected point carries nothing and the mass can
                            // reappear later.
                            AddToAccumulator(nmbHarvest);

                            // take the weight away from the incoming signal
                            nmbHarvest.SetSource(nmbHarvest.SourceUnitOfMeasure, 0);
                            nmbHarvest.SetNull();
                        }

                        // Each rejected point lowers the expected backfill count, which raises the
                        // share CalcDispersal releases.
                        DecreaseExpectedBackfillInstances();
                    }
                    else
                    {
                        // don't discard the point from other filters, but it can be corrected

                        // Check for harvest exceeding max allowed yield/area, regardless of the status of the header on individual
                        //  sections.
                        INumber yieldMassExcedent;
                        // Runs even for valid points; the yield check uses the incoming distance
                        // and the current section statuses.
                        if (YieldPerAreaOutOfRange(dviHarvest, out yieldMassExcedent, GetCurrentSectionStatusValue))
                        {
                            INumber nmbHarvest = dviHarvest.Value as INumber;

                            // A non-null excess means the area was usable: only the mass above the
                            // cap moves, and the point keeps exactly the capped amount.
                            if (!NorvaZo.IsNull(yieldMassExcedent))
                            {
                                if (!NorvaZo.IsNull(nmbHarvest))
                                {
                                    AddToAccumulator(yieldMassExcedent);

                                    nmbHarvest.SubtractInPlace(yieldMassExcedent);
                                }
                            }
                            else
                            {
                                // A null excess with an out-of-range result means the yield could
                                // not be judged, for example because the area was too small, so
                                // the whole value is moved.
                                if (!NorvaZo.IsNull(nmbHarvest))
                                {
                                    AddToAccumulator(nmbHarvest);

                                    nmbHarvest.SetSource(nmbHarvest.SourceUnitOfMeasure, 0);
                                    nmbHarvest.SetNull();
                                }
                            }

                            DecreaseExpectedBackfillInstances();
                        }
                        else
                        {
                            IncreaseExpectedBackfillInstances();
                        }
                    }
                }
            }
            else
            {
                // A missing incoming value counts like a rejection for the backfill count.
                DecreaseExpectedBackfillInstances();
            }

            // The average must be updated before dispersal, because GetAverage sets the cap used
            // just below.
            CalcAverage();

            DataValueInstance dviCachedHarvest = _dvHarvest.CachedValue;

            if (dviCachedHarvest != null)
            {
                INumber numCachedHarvest = (INumber)dviCachedHarvest.Value;

                if (!NorvaZo.IsNull(numCachedHarvest))
                {
                    INumber nmbHarvestDispersal = CalcDispersal();

                    if (!NorvaZo.IsNull(nmbHarvestDispersal))
                    {
                        _newHarvestPooledNumber.SetSource(numCachedHarvest.SourceUnitOfMeasure, numCachedHarvest.SourceValue);
                        INumber numAvg = GetAverage();

                        if (!NorvaZo.IsNull(numAvg))
                        {
                            _newHarvestPooledNumber.TargetUnitOfMeasure = numAvg.SourceUnitOfMeasure;
                            nmbHarvestDispersal.TargetUnitOfMeasure = numAvg.SourceUnitOfMeasure;

                            // For example, with an average of 10, cached 12 and dispersal 5, the
                            // sum 17 exceeds 15, so dispersal is cut to 3 and the point becomes
                            // 15. A cached value of 16 already exceeds the cap and gets 0.
                            double max = numAvg.SourceValue * 1.5;
                            double retNumb = _newHarvestPooledNumber.TargetValue + nmbHarvestDispersal.TargetValue;

                            if (retNumb > max)
                            {
                                if (_newHarvestPooledNumber.TargetValue < max)
                                {
                                    nmbHarvestDispersal.SetSource(numAvg.SourceUnitOfMeasure, max - _newHarvestPooledNumber.TargetValue);
                                    _newHarvestPooledNumber.SetSource(numAvg.SourceUnitOfMeasure, max);
                                }
                                else
                                {
                                    nmbHarvestDispersal.SetSource(numAvg.SourceUnitOfMeasure, 0);
                                }
                            }
                            else
                            {
                                _newHarvestPooledNumber.AddInPlace(nmbHarvestDispersal);
                            }

                            // The share leaves the accumulator only when the outgoing point is
                            // itself valid; otherwise the cached harvest is left unchanged and the
                            // full amount stays pending.
                            if (CheckTargetPointValidity(GetCompositeStatus(GetCachedSectionStatusValue), _dvDistance.CachedValue, _newHarvestPooledNumber, _dvX.CachedValue, _dvY.CachedValue))
                            {
                                numCachedHarvest.SetSource(_newHarvestPooledNumber.SourceUnitOfMeasure, _newHarvestPooledNumber.SourceValue);
                                CommitDispersal(nmbHarvestDispersal);
                            }
                        }
                    }
                }

                // The outgoing value is checked again with the cached inputs, because section,
                // distance and position at that time may differ from the incoming ones.
                if (!CheckTargetPointValidity(GetCompositeStatus(GetCachedSectionStatusValue), _dvDistance.CachedValue, numCachedHarvest, _dvX.CachedValue, _dvY.CachedValue))
                {
                    if (!NorvaZo.IsNull(numCachedHarvest))
                    {
                        // Only positive mass is kept; zero or negative values are nulled without
                        // changing the accumulator.
                        if (numCachedHarvest.SourceValue > 0)
                        {
                            if (_accumulator == null)
                            {
                                _accumulator = (INumber)numCachedHarvest.Clone();
                            }
                            else
                            {
                                if (_accumulator.IsNull == true)
                                {
                                    _accumulator.SetSource(numCachedHarvest.SourceUnitOfMeasure, numCachedHarvest.SourceValue);
                                }
                                else
                                {
                                    _accumulator.AddInPlace(numCachedHarvest);
                                }
                            }
                        }
                        numCachedHarvest.SetNull();
                    }
                }
                else
                {
                    if (!NorvaZo.IsNull(numCachedHarvest))
                    {
                        INumber yieldMassExcess;

                        // Caps the outgoing value against the cached distance and cached section
                        // statuses, moving any excess, or the whole value, into the accumulator
                        // just as for incoming points.
                        if (YieldPerAreaOutOfRange(numCachedHarvest, _dvDistance.CachedValue, out yieldMassExcess, GetCachedSectionStatusValue))
                        {
                            if (!NorvaZo.IsNull(yieldMassExcess))
                            {
                                AddToAccumulator(yieldMassExcess);

                                numCachedHarvest.SubtractInPlace(yieldMassExcess);
                            }
                            else
                            {
                                AddToAccumulator(numCachedHarvest);

                                numCachedHarvest.SetSource(numCachedHarvest.SourceUnitOfMeasure, 0);
                                numCachedHarvest.SetNull();
                            }
                        }
                    }
                }
            }

            // Recorded even when null, so that the next non-null instance counts as new.
            _dviLastHarvest = dviHarvest;

            return true;
        }

        public bool IsDependantOn(IDataFilter dataFilter)
        {
            return false;
        }

        public void Complete()
        {
            if (!_completeCalled)
            {
                _completeCalled = true;
            }
        }

        /// <summary>
        /// Clamped at the maximum; with defaults, a long run of accepted points keeps the count at
        /// 15.
        /// </summary>
        private void IncreaseExpectedBackfillInstances()
        {
            _currentExpectedBackFillInstances++;
            if (_currentExpectedBackFillInstances > _maxExpectedBackFillInstances)
            {
                _currentExpectedBackFillInstances = _maxExpectedBackFillInstances;
            }
        }

        /// <summary>
        /// Clamped at 1, where CalcDispersal's multiplier reaches 1 and the whole accumulator is
        /// released.
        /// </summary>
        private void DecreaseExpectedBackfillInstances()
        {
            _currentExpectedBackFillInstances--;
            if (_currentExpectedBackFillInstances < 1)
            {
                _currentExpectedBackFillInstances = 1;
            }
        }

        /// <summary>
        /// Ignores null and non-positive values. The first value is cloned because callers zero and
        /// null the passed number right afterwards, and sharing it would wipe the accumulator. A
        /// null-valued accumulator is refilled in place and takes on the new unit.
        /// </summary>
        private void AddToAccumulator(INumber harvestValue)
        {
            if (!NorvaZo.IsNull(harvestValue) && harvestValue.SourceValue > 0)
            {
                if (_accumulator == null)
                {
                    _accumulator = (INumber)harvestValue.Clone();
                }
                else
                {
                    if (_accumulator.IsNull)
                    {
                        _accumulator.SetSource(harvestValue.SourceUnitOfMeasure, harvestValue.SourceValue);
                    }
                    else
                    {
                        _accumulator.AddInPlace(harvestValue);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in order (any section on, then speed, then position), and the first failure
        /// decides the result.
        /// </summary>
        private bool CheckSourcePointValidity(bool compositeStatus, DataValueInstance dviDistance, DataValueInstance dviHarvest, DataValueInstance dviX, DataValueInstance dviY)
        {
            bool returnValue = true;

            if (!compositeStatus)
            {
                returnValue = false;
            }
            else if(IsSpeedTooSlow(dviDistance))
            {
                returnValue = false;
            }
            else if (IsPointInvalid(dviX, dviY))
            {
                returnValue = false;
            }

            return returnValue;
        }

        private static bool IsPointInvalid(DataValueInstance dviX, DataValueInstance dviY)
        {
            // Only the presence of the instances is tested, not their values.
            bool returnValue = (dviX == null || dviY == null);
            return returnValue;
        }

        private bool CheckTargetPointValidity(bool compositeStatus, DataValueInstance dviDistance, INumber harvestIncomming, DataValueInstance dviX, DataValueInstance dviY)
        {
            bool returnValue = true;

            if (!compositeStatus)
            {
                returnValue = false;
            }
            else if (IsSpeedTooSlow(dviDistance))
            {
                returnValue = false;
            }
            else if (IsPointInvalid(dviX, dviY))
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Computes the share of the accumulator to release. For example, with count n = 15 the
        /// denominator is (15 + 11) / 12 ≈ 2.167, and 2.167^1.5 ≈ 3.19 gives a multiplier of about
        /// 0.31. With n = 1 the multiplier is 1. The returned object is a reused scratch number
        /// that the caller may change and pass to CommitDispersal.
        /// </summary>
        private INumber CalcDispersal()
        {
            if (!NorvaZo.IsNull(_accumulator))
            {
                if (NorvaZo.IsNull(_dispersalPooledNumber))
                {
                    _dispersalPooledNumber = (INumber)_accumulator.Clone();
                }

                _dispersalPooledNumber.SetSource(_dispersalPooledNumber.SourceUnitOfMeasure, 0);
                // Makes TargetValue equal SourceValue, so the share is computed in the
                // accumulator's own unit.
                _accumulator.TargetUnitOfMeasure = _accumulator.SourceUnitOfMeasure;

                double den = (_currentExpectedBackFillInstances + (_divisor - 1)) / _divisor;
                double harvestMultiplier = 1 / Math.Pow(den, _power);

                _dispersalPooledNumber.SetSource(_accumulator.SourceUnitOfMeasure, _accumulator.TargetValue * harvestMultiplier);

                return _dispersalPooledNumber;
            }

            return null;
        }

        /// <summary>
        /// Hands the pending mass to the caller and resets to null, so the next AddToAccumulator
        /// starts from a fresh clone.
        /// </summary>
        public INumber ClearAccumulator()
        {
            INumber returnValue = _accumulator;

            _accumulator = null;

            return returnValue;
        }

        private void CommitDispersal(INumber dispersal)
        {
            _accumulator.SubtractInPlace(dispersal);

            // Nulling at or below zero makes CalcDispersal return null until new mass is added.
            if (_accumulator.SourceValue <= 0)
            {
                _accumulator.SetNull();
            }
        }

        /// <summary>
        /// Judges an incoming instance against the current indexed distance; a null instance
        /// returns false with a null excess.
        /// </summary>
        private bool YieldPerAreaOutOfRange(DataValueInstance harvestIncomming, out INumber yieldMassExcess, GetSectionStatusValue getSectionStatusValue)
        {
            bool returnValue = false;

            if (harvestIncomming != null)
            {
                returnValue = YieldPerAreaOutOfRange((INumber)harvestIncomming.Value, _distanceTimeIndexer.CurrentValue, out yieldMassExcess, getSectionStatusValue);
            }
            else
            {
                yieldMassExcess = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns true with a null excess when the whole value should be discarded: null harvest,
        /// null area, or an area of at most 1 ft². Otherwise it returns true only when the yield
        /// reaches the cap. For example, 150 lb over 0.001 ac is 150000 lb/ac, so the excess is
        /// (150000 - 100000) × 0.001 = 50 lb.
        /// </summary>
        private bool YieldPerAreaOutOfRange(INumber harvestIncomming, DataValueInstance dviDistance, out INumber yieldMassExcess, GetSectionStatusValue getSectionStatusValue)
        {
            bool returnValue = false;
            yieldMassExcess = null;

            if (!NorvaZo.IsNull(harvestIncomming))
            {
                INumber area = CalcArea(dviDistance, getSectionStatusValue);

                if (area != null)
                {
                    if (!area.IsNull)
                    {
                        if (NorvaZo.LessThanOrEqual(area, _minArea))
                        {
                            returnValue = true;
                        }
                        else
                        {
                            INumber yieldMass = BaseNumber.Divide(harvestIncomming, area);  // yield in mass per area

                            // A yield exactly at the cap returns true with a zero excess, which
                            // AddToAccumulator ignores and which subtracts nothing.
                            if (NorvaZo.GreaterThanOrEqual(yieldMass, _maxHarvestPerArea))
                            {
                                yieldMass.SubtractInPlace(_maxHarvestPerArea);

                                yieldMassExcess = BaseNumber.Multiply(yieldMass, area); // yield mass

                                returnValue = true;
                            }
                        }
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
                else
                {
                    returnValue = true;
                }
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// True when the distance logged for one interval is at most _minDistCheck (about 2.24 cm
        /// with the defaults); a missing or null distance counts as not too slow.
        /// </summary>
        private bool IsSpeedTooSlow(DataValueInstance dviDistance)
        {
            bool returnValue = false;

            if (dviDistance != null)
            {
                INumber numDistance = (INumber)dviDistance.Value;

                if (!NorvaZo.IsNull(numDistance))
                {
                    if (NorvaZo.LessThanOrEqual(numDistance, _minDistCheck))
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Keeps a running sum of outgoing harvest values over the window, with each value's time
        /// and source value queued so it can be subtracted when it ages out. For example, with
        /// entries at 0, 1000, …, 19000, the arrival of 20000 removes the entry at 0.
        /// </summary>
        private void CalcAverage()
        {
            DataValueInstance dviHarvest = _dvHarvest.CachedValue;

            if (dviHarvest != null)
            {
                _dviLastHarvestOutgoing = dviHarvest;

                INumber nmbHarvest = (INumber)dviHarvest.Value;

                if (!NorvaZo.IsNull(nmbHarvest))
                {
                    if (_averageAccumulator == null)
                    {
                        _averageAccumulator = (INumber)nmbHarvest.Clone();
                    }
                    else
                    {
                        _averageAccumulator.AddInPlace(nmbHarvest);
                    }

                    long t = dviHarvest.Time;

                    _harvestAccumulatorTimeQueue.Enqueue(dviHarvest.Time);
                    _harvestAccumulatorValueQueue.Enqueue(nmbHarvest.SourceValue);

                    // Queued raw values are in the first value's unit, and that unit is used
                    // whenever they are subtracted.
                    if (_harvestAccumulatorQueueSourceUnitOfMeasure == null)
                    {
                        _harvestAccumulatorQueueSourceUnitOfMeasure = nmbHarvest.SourceUnitOfMeasure;
                    }

                    // The entry just enqueued can never satisfy this test, so the queue never
                    // empties inside the loop and Peek is always valid.
                    while (t >= (long)(_harvestAccumulatorTimeQueue.Peek()) + (_averageQueueTimeLength))
                    {
                        _averageAccumulator.TargetUnitOfMeasure = _harvestAccumulatorQueueSourceUnitOfMeasure;

                        _averageAccumulator.SubtractInPlace((double)(_harvestAccumulatorValueQueue.Dequeue()));
                        _harvestAccumulatorTimeQueue.Dequeue();

                        // Clamped at zero so that rounding in repeated add and subtract cannot
                        // leave a negative sum.
                        if (_averageAccumulator.SourceValue < 0)
                        {
                            _averageAccumulator.SetSource(_harvestAccumulatorQueueSourceUnitOfMeasure, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mean of the values in the window, found as the sum divided by the queue count. The count
        /// is at least one whenever the sum exists, because CalcAverage never removes the newest
        /// entry. The returned number is a reused scratch object.
        /// </summary>
        private INumber GetAverage()
        {
            if (!NorvaZo.IsNull(_averageAccumulator))
            {
                _averagePooledNumber.SetSource(_averageAccumulator.SourceUnitOfMeasure, _averageAccumulator.SourceValue / _harvestAccumulatorValueQueue.Count);

                return _averagePooledNumber;
            }

            return null;
        }
    }
}
