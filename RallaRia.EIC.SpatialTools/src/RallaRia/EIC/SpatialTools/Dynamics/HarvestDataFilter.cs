/*
 * Filters a stream of harvest samples and moves mass away from samples judged bad onto later good
 * ones. Each Filter call reads the current value of time indexers that are built with the
 * back-fill delay as each DataValue is assigned. A sample is judged bad when status is off, the
 * distance step is too small, X or Y is missing, or its mass per area is over a maximum; its mass,
 * or only the excess, is moved into an accumulator. It then compares the cached harvest value
 * against a rolling average and adds part of the accumulator to it, capped at 1.5 times that
 * average. Bad points shrink the expected back-fill count and good points grow it, and that count
 * sets the fraction dispersed. All five DataValue properties must be assigned before Filter, which
 * reads every indexer.
 */
using System;
using System.Collections;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.Dynamics {
    public class HarvestDataFilter : IDataExitFilter, IDataFilter, IWidthDependentFilter, IHarvestDataFilter {
        /// <summary>
        /// In milliseconds. With the default one-second log interval this gives 15 expected
        /// back-fill instances.
        /// </summary>
        public static readonly int InitialBackFillDelay = 15000;
        private const double _zeroTolerance = 1E-10;
        private static readonly EnumerationMember _dtiRecordingStatusOff = DefinedTypeEnumerationInstanceList.dtiRecordingStatusOff;
        private static readonly UnitOfMeasure _uomMs = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        private readonly INumber _averagePooledNumber = new BaseNumber();

        /// <summary>
        /// Holds sample times in step with _harvestAccumulatorValueQueue. Every enqueue and dequeue
        /// is done on both queues together, so equal positions describe the same sample.
        /// </summary>
        private readonly Queue _harvestAccumulatorTimeQueue = new Queue(20, 5f);

        private readonly Queue _harvestAccumulatorValueQueue = new Queue(20, 5f);

        /// <summary>
        /// Restored whenever MaxHarvestPerArea is set to null.
        /// </summary>
        private readonly INumber _maxHarvestPerAreaDefault = new
            BaseNumber(100000, UnitSystemManager.Instance.UnitOfMeasures["lb1ac-1"]);

        private readonly INumber _minArea;
        private readonly INumber _newHarvestPooledNumber = new BaseNumber();
        /// <summary>
        /// Width of the rolling-average window, in the same units as DataValueInstance.Time, since
        /// it is added straight to queued times.
        /// </summary>
        private int _averageQueueTimeLength = 20000;
        private INumber _accumulator;
        private RepresentationConversionItem _areaConversion;
        private INumber _averageAccumulator;
        private INumber _backFillDelay;
        private bool _completeCalled;

        /// <summary>
        /// Kept between 1 and _maxExpectedBackFillInstances by the Increase and Decrease helpers. A
        /// lower value makes CalcDispersal release a larger share of the accumulator.
        /// </summary>
        private int _currentExpectedBackFillInstances;
        /// <summary>
        /// Together with _power, shapes the dispersal fraction in CalcDispersal.
        /// </summary>
        private double _divisor = 12;
        private INumber _dispersalPooledNumber;
        private TimeIndexer _distanceTimeIndexer;
        private DataValue _dvDistance;
        private DataValue _dvHarvest;

        /// <summary>
        /// Compared by reference in Filter, so an incoming instance that is read again on a later
        /// call is not judged or moved a second time.
        /// </summary>
        private DataValueInstance _dviLastHarvest;

        private DataValueInstance _dviLastHarvestOutgoing;
        private DataValue _dvStatus;
        private DataValue _dvX;
        private DataValue _dvY;

        private UnitOfMeasure _harvestAccumulatorQueueSourceUnitOfMeasure;
        private TimeIndexer _harvestTimeIndexer;
        private INumber _logInterval;
        private int _maxExpectedBackFillInstances;
        private INumber _maxHarvestPerArea;
        private INumber _minDistCheck;
        private INumber _minSpeed;
        private MultiVariableTimeShifter _mvts;

        private double _power = 1.5;

        private TimeIndexer _statusTimeIndexer;
        private INumber _width;
        private TimeIndexer _xTimeIndexer;
        private TimeIndexer _yTimeIndexer;

        public HarvestDataFilter() {
            _logInterval = new BaseNumber(1, UnitSystemManager.Instance.UnitOfMeasures["sec"]);
            _logInterval.TargetUnitOfMeasure = _logInterval.SourceUnitOfMeasure;

            _minSpeed = new BaseNumber(0.05, UnitSystemManager.Instance.UnitOfMeasures["mi1hr-1"]);
            _minSpeed.TargetUnitOfMeasure = _minSpeed.SourceUnitOfMeasure;

            _maxHarvestPerArea = _maxHarvestPerAreaDefault;

            _minArea = new BaseNumber(1, UnitSystemManager.Instance.UnitOfMeasures["ft2"]);

            _backFillDelay = new BaseNumber(InitialBackFillDelay, _uomMs);
            // Gives the delay the log interval's unit so the ratio in CalcMaxBackFillInstances has
            // no unit: 15000 ms is 15 sec, and 15 / 1 = 15.
            _backFillDelay.TargetUnitOfMeasure = _logInterval.TargetUnitOfMeasure;

            CalcMaxBackFillInstances();
            CalcMinDistCheck();
        }

        private void CalcMaxBackFillInstances() {
            // Truncates toward zero, so a 2500 ms delay with a 1 sec interval gives 2. Also resets
            // the current count to the maximum.
            _maxExpectedBackFillInstances =
                (int) (_backFillDelay.TargetValue / _logInterval.TargetValue);
            _currentExpectedBackFillInstances = _maxExpectedBackFillInstances;
        }

        private void CalcMinDistCheck() {
            // Distance covered in one log interval at minimum speed: 0.05 mi/hr over 1 sec is
            // about 2.24 cm. Distance steps at or below this count as too slow.
            _minDistCheck = BaseNumber.Multiply(_logInterval, _minSpeed, true);
            _minDistCheck.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["cm"];
        }

        #region IDataExitFilter Members

        public DataValue DataValueStatus {
            get { return _dvStatus; }
            set {
                // Write-once assignment. The first value is stored and may be assigned again, but
                // a different DataValue throws. The same rule holds for the other DataValue
                // setters.
                if (_dvStatus == null) {
                    _dvStatus = value;
                    CreateIndexers();
                } else if (value != _dvStatus)
                    throw (new ApplicationException(SpatialTools.FilterAssigned));
            }
        }

        public DataValue DataValueDistance {
            get { return _dvDistance; }
            set {
                if (_dvDistance == null) {
                    _dvDistance = value;
                    CreateIndexers();
                } else if (value != _dvDistance)
                    throw (new ApplicationException(SpatialTools.FilterAssigned));
            }
        }

        public INumber LogInterval {
            get { return _logInterval; }
            set {
                // Recomputes only the minimum distance. The back-fill instance count is left as it
                // was.
                _logInterval = value;
                CalcMinDistCheck();
            }
        }

        public INumber MinSpeed {
            get { return _minSpeed; }
            set {
                _minSpeed = value;
                CalcMinDistCheck();
            }
        }

        public INumber MaxHarvestPerArea {
            get { return _maxHarvestPerArea; }
            set {
                // A null value restores the default of 100000 lb per acre instead of disabling the
                // check.
                if (value != null)
                    _maxHarvestPerArea = value;
                else
                    _maxHarvestPerArea = _maxHarvestPerAreaDefault;
            }
        }

        public INumber BackFillDelay {
            get { return _backFillDelay; }
            set {
                _backFillDelay = value;
                // Re-aligns the unit with the log interval before recomputing, because
                // CreateIndexers switches the delay's target unit to ms.
                _backFillDelay.TargetUnitOfMeasure = _logInterval.TargetUnitOfMeasure;
                CalcMaxBackFillInstances();
            }
        }

        public DataValue DataValueX {
            get { return _dvX; }
            set {
                if (_dvX == null) {
                    _dvX = value;
                    CreateIndexers();
                } else if (value != _dvX)
                    throw (new ApplicationException(SpatialTools.FilterAssigned));
            }
        }

        public DataValue DataValueY {
            get { return _dvY; }
            set {
                if (_dvY == null) {
                    _dvY = value;
                    CreateIndexers();
                } else if (value != _dvY)
                    throw (new ApplicationException(SpatialTools.FilterAssigned));
            }
        }

        #endregion

        #region IHarvestDataFilter Members

        public DataValue DataValue {
            get { return _dvHarvest; }
            set {
                if (_dvHarvest == null) {
                    _dvHarvest = value;
                    CreateIndexers();
                } else if (_dvHarvest != value)
                    throw (new ApplicationException(SpatialTools.FilterAssigned));
            }
        }

        #endregion

        #region IDataFilter Members

        public MultiVariableTimeShifter TimeShifter {
            get { return _mvts; }
            set { _mvts = value; }
        }

        #endregion

        #region IWidthDependentFilter Members

        public INumber Width {
            get { return _width; }
            set { _width = value; }
        }

        #endregion

        /// <summary>
        /// Called by every DataValue setter. It creates each missing indexer whose data value is
        /// assigned, so the properties can be set in any order and each indexer is built once. The
        /// delay passed is in milliseconds, truncated to an int.
        /// </summary>
        private void CreateIndexers() {
            _backFillDelay.TargetUnitOfMeasure = _uomMs;
            var backFillDelay = (int) _backFillDelay.TargetValue;
            if (_harvestTimeIndexer == null && _dvHarvest != null)
                _harvestTimeIndexer = _dvHarvest.AddTimeIndexer(backFillDelay);
            if (_statusTimeIndexer == null && _dvStatus != null)
                _statusTimeIndexer = _dvStatus.AddTimeIndexer(backFillDelay);
            if (_distanceTimeIndexer == null && _dvDistance != null)
                _distanceTimeIndexer = _dvDistance.AddTimeIndexer(backFillDelay);
            if (_xTimeIndexer == null && _dvX != null)
                _xTimeIndexer = _dvX.AddTimeIndexer(backFillDelay);
            if (_yTimeIndexer == null && _dvY != null)
                _yTimeIndexer = _dvY.AddTimeIndexer(backFillDelay);
        }

        /// <summary>
        /// Returns null when the distance or _width is null according to NorvaZo.IsNull. Otherwise
        /// it converts distance and width into task area.
        /// </summary>
        public INumber CalcArea(DataValueInstance dviDistance) {
            INumber area = null;
            var distance = (INumber) dviDistance.Value;
            if (!NorvaZo.IsNull(distance) && !NorvaZo.IsNull(_width)) {
                // The conversion item is built once from the representations of the first distance
                // and width seen, then reused on every later call.
                if (_areaConversion == null) {
                    VariableRepresentation vrDistanceSource = RepresentationInstanceList.vrDistanceTraveled;
                    VariableRepresentation vrWidthSource = RepresentationInstanceList.vrSectionWidth;
                    if (distance is IVariableNumber)
                        vrDistanceSource = (VariableRepresentation) ((IVariableNumber) distance).Representation;
                    if (_width is IVariableNumber)
                        vrWidthSource = (VariableRepresentation) ((IVariableNumber) _width).Representation;

                    _areaConversion = new RepresentationConversionItem(vrDistanceSource, vrWidthSource
                        , RepresentationInstanceList.vrTaskArea);
                }
                area = _areaConversion.Convert(distance, _width);
            }

            return area;
        }

        /// <summary>
        /// Judges the incoming sample from the indexers first, which may move mass into the
        /// accumulator. Then it updates the rolling average and works on the cached outgoing value.
        /// It always returns true.
        /// </summary>
        public bool Filter() {
            DataValueInstance currentStatus = _statusTimeIndexer.CurrentValue;
            DataValueInstance currentHarvest = _harvestTimeIndexer.CurrentValue;
            DataValueInstance currentDistance = _distanceTimeIndexer.CurrentValue;
            DataValueInstance currentX = _xTimeIndexer.CurrentValue;
            DataValueInstance currentY = _yTimeIndexer.CurrentValue;

            // A missing incoming harvest also lowers the expected back-fill count.
            if (currentHarvest != null) {
                if (currentHarvest != _dviLastHarvest) {
                    bool badSourcePoint = !CheckSourcePointValidity(currentStatus, currentDistance
                        , currentHarvest, currentX
                        , currentY);
                    // The whole mass goes to the accumulator and the sample is zeroed and then
                    // nulled.
                    if (badSourcePoint) {
                        var harvest = (INumber) currentHarvest.Value;
                        AddToAccumulator(harvest);
                        harvest.SetSource(harvest.SourceUnitOfMeasure, 0);
                        harvest.SetNull();
                        DecreaseExpectedBackfillInstances();
                    }
                    else {
                        INumber massExcess;
                        // An out-of-range result with an excess moves only that excess. Without an
                        // excess, the whole sample is moved, for example when the area is at or
                        // below 1 ft² or cannot be computed.
                        if (YieldPerAreaOutOfRange(currentHarvest, out massExcess)) {
                            var harvest = (INumber) currentHarvest.Value;
                            if (!NorvaZo.IsNull(massExcess)) {
                                AddToAccumulator(massExcess);
                                harvest.SubtractInPlace(massExcess);
                            }
                            else {
                                AddToAccumulator(harvest);
                                harvest.SetSource(harvest.SourceUnitOfMeasure, 0);
                                harvest.SetNull();
                            }
                            DecreaseExpectedBackfillInstances();
                        }
                        else
                            IncreaseExpectedBackfillInstances();
                    }
                }
            }
            else
                DecreaseExpectedBackfillInstances();

            // Runs before dispersal, so the average used for the cap already includes the current
            // outgoing value.
            CalcAverage();

            // Purpose is to disperse harvest to cross bad points
            DataValueInstance dviOutgoing = _dvHarvest.CachedValue;
            if (dviOutgoing != null) {
                var outgoing = (INumber) dviOutgoing.Value;
                if (!NorvaZo.IsNull(outgoing)) {
                    // Null when the accumulator is null, in which case nothing is added.
                    INumber dispersal = CalcDispersal();
                    if (!NorvaZo.IsNull(dispersal)) {
                        _newHarvestPooledNumber.SetSource(outgoing.SourceUnitOfMeasure, outgoing.SourceValue);
                        INumber average = GetAverage();
                        if (!NorvaZo.IsNull(average)) {
                            _newHarvestPooledNumber.TargetUnitOfMeasure = average.SourceUnitOfMeasure;
                            dispersal.TargetUnitOfMeasure = average.SourceUnitOfMeasure;

                            // Cap example with an average of 10, giving a cap of 15. Outgoing 12
                            // with dispersal 5 is clipped to dispersal 3 and a total of 15.
                            // Outgoing 16 gets dispersal 0. Outgoing 8 with dispersal 5 becomes
                            // 13.
                            double averageTimesPower = average.SourceValue * 1.5;

                            if ((_newHarvestPooledNumber.TargetValue + dispersal.TargetValue) > averageTimesPower) {
                                if (_newHarvestPooledNumber.TargetValue < averageTimesPower) {
                                    dispersal.SetSource(average.SourceUnitOfMeasure, averageTimesPower
                                        - _newHarvestPooledNumber.TargetValue);
                                    _newHarvestPooledNumber.SetSource(average.SourceUnitOfMeasure
                                        , averageTimesPower);
                                }
                                else
                                    dispersal.SetSource(average.SourceUnitOfMeasure, 0);
                            }
                            else
                                _newHarvestPooledNumber.AddInPlace(dispersal);

                            // The dispersed total is written to the outgoing value, and removed
                            // from the accumulator, only if the cached status, distance and
                            // position pass. Otherwise the accumulator stays untouched.
                            if (CheckTargetPointValidity(_dvStatus.CachedValue, _dvDistance.CachedValue
                                , _newHarvestPooledNumber
                                , _dvX.CachedValue, _dvY.CachedValue)) {
                                outgoing.SetSource(_newHarvestPooledNumber.SourceUnitOfMeasure
                                    , _newHarvestPooledNumber.SourceValue);
                                CommitDispersal(dispersal);
                            }
                        }
                    }
                }

                // Outgoing values at an invalid point give any positive mass back to the
                // accumulator and are nulled, so that mass can later be spread onto valid points.
                if (!CheckTargetPointValidity(_dvStatus.CachedValue, _dvDistance.CachedValue
                    , outgoing
                    , _dvX.CachedValue, _dvY.CachedValue)) {
                    if (!NorvaZo.IsNull(outgoing)) {
                        // All dispersal hasn't been committed. Dump the rest into the accumulator
                        if (outgoing.SourceValue > 0) {
                            if (_accumulator == null)
                                _accumulator = (INumber) outgoing.Clone();
                            else if (_accumulator.IsNull)
                                _accumulator.SetSource(outgoing.SourceUnitOfMeasure, outgoing.SourceValue);
                            else
                                _accumulator.AddInPlace(outgoing);
                        }
                        outgoing.SetNull();
                    }
                }
                else {
                    INumber yieldMassExcess;
                    // A valid outgoing point is checked again against the mass-per-area limit,
                    // using the cached distance, after dispersal may have raised it.
                    if (YieldPerAreaOutOfRange(outgoing, _dvDistance.CachedValue, out yieldMassExcess))
                        if (!NorvaZo.IsNull(yieldMassExcess)) {
                            AddToAccumulator(yieldMassExcess);
                            outgoing.SubtractInPlace(yieldMassExcess);
                        }
                        else {
                            AddToAccumulator(outgoing);
                            outgoing.SetSource(outgoing.SourceUnitOfMeasure, 0);
                            outgoing.SetNull();
                        }
                }
            }

            // Stored even when null, so a following non-null instance is always treated as new.
            _dviLastHarvest = currentHarvest;

            return (true);
        }

        public bool IsDependantOn(IDataFilter dataFilter) {
            // Reports no dependency on any other filter.
            return (false);
        }


        #region IDataExitFilter Members

        public void Complete() {
            NorvaZo.IsNull(_accumulator);
            // Only sets the completion flag. Mass still held in the accumulator stays there until
            // ClearAccumulator is called.
            _completeCalled = true;
        }

        #endregion

        private void IncreaseExpectedBackfillInstances() {
            // Caps at the maximum computed from the back-fill delay and log interval.
            _currentExpectedBackFillInstances++;
            if (_currentExpectedBackFillInstances > _maxExpectedBackFillInstances)
                _currentExpectedBackFillInstances = _maxExpectedBackFillInstances;
        }

        private void DecreaseExpectedBackfillInstances() {
            _currentExpectedBackFillInstances--;
            // Floors at 1, which makes the CalcDispersal multiplier exactly 1, so the whole
            // accumulator is offered.
            if (_currentExpectedBackFillInstances < 1)
                _currentExpectedBackFillInstances = 1;
        }

        private void AddToAccumulator(INumber harvestValue) {
            // Zero, negative or null amounts are ignored. The first amount is cloned, so later
            // in-place changes to the caller's number do not alter the accumulator.
            if (!NorvaZo.IsNull(harvestValue) && harvestValue.SourceValue > 0) {
                if (_accumulator == null)
                    _accumulator = (INumber) harvestValue.Clone();
                else if (_accumulator.IsNull)
                    _accumulator.SetSource(harvestValue.SourceUnitOfMeasure, harvestValue.SourceValue);
                else
                    _accumulator.AddInPlace(harvestValue);
            }
        }

        private bool CheckSourcePointValidity(DataValueInstance dviStatus, DataValueInstance dviDistance
            , DataValueInstance dviHarvest, DataValueInstance dviX, DataValueInstance dviY) {
            // Checks run in order and stop at the first failure: status, then speed, then
            // position. The harvest argument is not used.
            bool result = true;

            if (IsStatusOff(dviStatus))
                result = false;
            else if (IsSpeedTooSlow(dviDistance))
                result = false;
            else if (IsPointInvalid(dviX, dviY))
                result = false;

            return (result);
        }

        private static bool IsPointInvalid(DataValueInstance dviX, DataValueInstance dviY) {
            bool result = (dviX == null) || (dviY == null);
            return (result);
        }

        private static bool IsStatusOff(DataValueInstance dviStatus) {
            // A missing status instance counts as off, so that sample is treated as bad.
            bool result = true;
            if (dviStatus != null) {
                result = ((IDefinedTypeValue) dviStatus.Value).EnumerationMember == _dtiRecordingStatusOff;
            }
            return (result);
        }

        private bool CheckTargetPointValidity(DataValueInstance dviStatus, DataValueInstance dviDistance
            , INumber harvestIncomming, DataValueInstance dviX, DataValueInstance dviY) {
            // Uses the same three checks as CheckSourcePointValidity, but Filter applies it to
            // cached values rather than indexer values.
            bool result = true;

            if (IsStatusOff(dviStatus))
                result = false;
            else if (IsSpeedTooSlow(dviDistance))
                result = false;
            else if (IsPointInvalid(dviX, dviY))
                result = false;

            return (result);
        }

        private INumber CalcDispersal() {
            // Example with _divisor 12 and _power 1.5. At 15 expected instances, (15+11)/12 ≈
            // 2.167, raised to 1.5 gives ≈ 3.19, so about 31% is offered. At 1 instance the ratio
            // is 1, so 100% is offered.
            if (!NorvaZo.IsNull(_accumulator)) {
                // The pooled number is cloned once from the accumulator and then reused, so the
                // same instance is returned on every call.
                if (NorvaZo.IsNull(_dispersalPooledNumber))
                    _dispersalPooledNumber = (INumber) _accumulator.Clone();

                _dispersalPooledNumber.SetSource(_dispersalPooledNumber.SourceUnitOfMeasure, 0);
                // Aligns the target unit with the source unit so TargetValue equals the stored
                // amount in its own unit.
                _accumulator.TargetUnitOfMeasure = _accumulator.SourceUnitOfMeasure;
                double numerator = _currentExpectedBackFillInstances + (_divisor - 1);
                double denomenator = _divisor;
                double ratioPowered = System.Math.Pow((numerator / denomenator), _power);
                double harvestMultiplier = 1 / ratioPowered;
                _dispersalPooledNumber.SetSource(_accumulator.SourceUnitOfMeasure, _accumulator.TargetValue
                    * harvestMultiplier);
                return (_dispersalPooledNumber);
            }
            return (null);
        }

        public INumber ClearAccumulator() {
            // Hands the accumulator to the caller and drops the reference, so the next accumulated
            // mass starts a new clone.
            var retVal = _accumulator;
            _accumulator = null;
            return (retVal);
        }

        private void CommitDispersal(INumber dispersal) {
            // A zero or negative remainder is nulled, so CalcDispersal offers nothing more until
            // new mass arrives.
            _accumulator.SubtractInPlace(dispersal);
            if (_accumulator.SourceValue <= 0)
                _accumulator.SetNull();
        }

        private bool YieldPerAreaOutOfRange(DataValueInstance harvestIncomming, out INumber yieldMassExcess) {
            bool result = false;
            if (harvestIncomming != null) {
                // Uses the current distance from the indexer, matching the incoming harvest it was
                // read alongside.
                result = YieldPerAreaOutOfRange((INumber) harvestIncomming.Value, _distanceTimeIndexer.CurrentValue
                    , out yieldMassExcess);
            }
            else
                yieldMassExcess = null;
            return (result);
        }

        private bool YieldPerAreaOutOfRange(INumber harvestIncomming, DataValueInstance dviDistance
            , out INumber yieldMassExcess) {
            // Returns true with a null excess whenever the harvest or area is null or the area is
            // at most _minArea; callers then move the whole sample. It returns true with a
            // non-null excess only when the mass per area reaches the maximum.
            bool result = false;
            yieldMassExcess = null;
            if (!NorvaZo.IsNull(harvestIncomming)) {
                INumber actualArea = CalcArea(dviDistance);
                if (actualArea != null) {
                    if (!actualArea.IsNull) {
                        // Areas of 1 ft² or less are rejected outright rather than divided, which
                        // keeps near-zero areas from giving huge yields.
                        if (NorvaZo.LessThanOrEqual(actualArea, _minArea)) {
                            result = true;
                        }
                        else {
                            // Excess is (yield − max) × area. For example 250000 lb/ac over 0.0002
                            // ac with a 100000 maximum gives 30 lb excess, leaving 20 of 50 lb.
                            INumber calcHarvestPerArea = BaseNumber.Divide(harvestIncomming, actualArea);
                            if (NorvaZo.GreaterThanOrEqual(calcHarvestPerArea, _maxHarvestPerArea)) {
                                calcHarvestPerArea.SubtractInPlace(_maxHarvestPerArea);
                                yieldMassExcess = BaseNumber.Multiply(calcHarvestPerArea, actualArea);
                                result = true;
                            }
                        }
                    }
                    else {
                        result = true;
                    }
                }
                else {
                    result = true;
                }
            }
            else {
                result = true;
            }
            return (result);
        }

        private bool IsSpeedTooSlow(DataValueInstance dviDistance) {
            bool result = false;
            // A missing or null distance is not treated as too slow. Only a distance step at or
            // below _minDistCheck is.
            if (dviDistance != null) {
                var distanceInstance = (INumber) dviDistance.Value;
                if (!NorvaZo.IsNull(distanceInstance))
                    if (NorvaZo.LessThanOrEqual(distanceInstance, _minDistCheck))
                        result = true;
            }
            return (result);
        }

        private void CalcAverage() {
            // Adds each non-null cached harvest to a running sum and queues its time and value. It
            // then drops queued samples older than the window, so GetAverage divides the sum by
            // the samples still queued.
            DataValueInstance dviHarvestOutgoing = _dvHarvest.CachedValue;
            if (dviHarvestOutgoing != null) {
                // Recorded for any non-null cached instance, even when its value is null.
                _dviLastHarvestOutgoing = dviHarvestOutgoing;
                if (!NorvaZo.IsNull((INumber) dviHarvestOutgoing.Value)) {
                    if (_averageAccumulator == null)
                        _averageAccumulator = (INumber) ((INumber) dviHarvestOutgoing.Value).Clone();
                    else
                        _averageAccumulator.AddInPlace((INumber) dviHarvestOutgoing.Value);

                    _harvestAccumulatorTimeQueue.Enqueue(dviHarvestOutgoing.Time);
                    _harvestAccumulatorValueQueue.Enqueue(((INumber) dviHarvestOutgoing.Value).SourceValue);
                    // The unit of the first queued value is used for every later subtraction, so
                    // queued raw values are read in that unit.
                    if (_harvestAccumulatorQueueSourceUnitOfMeasure == null)
                        _harvestAccumulatorQueueSourceUnitOfMeasure =
                            ((INumber) dviHarvestOutgoing.Value).SourceUnitOfMeasure;
                    long timeToUse = dviHarvestOutgoing.Time;
                    // The sample just added has an age of zero, which is always inside the window,
                    // so the loop stops before the queue empties and Peek always finds an item.
                    while ((timeToUse) >= ((long) _harvestAccumulatorTimeQueue.Peek() + _averageQueueTimeLength)) {
                        _averageAccumulator.TargetUnitOfMeasure = _harvestAccumulatorQueueSourceUnitOfMeasure;
                        _averageAccumulator.SubtractInPlace((double) _harvestAccumulatorValueQueue.Dequeue());
                        _harvestAccumulatorTimeQueue.Dequeue();
                        // Clamps small negative remainders from the subtractions back to zero.
                        if (_averageAccumulator.SourceValue < 0)
                            _averageAccumulator.SetSource(_harvestAccumulatorQueueSourceUnitOfMeasure, 0);
                    }
                }
            }
        }

        private INumber GetAverage() {
            if (!NorvaZo.IsNull(_averageAccumulator)) {
                // Mean of the samples left in the window. For example values 4, 6 and 8 give 18 /
                // 3 = 6. The pooled number is reused and overwritten on each call.
                _averagePooledNumber.SetSource(_averageAccumulator.SourceUnitOfMeasure,
                    (_averageAccumulator.SourceValue / _harvestAccumulatorValueQueue.Count));
                return (_averagePooledNumber);
            }
            else
                return (null);
        }
    }
}
