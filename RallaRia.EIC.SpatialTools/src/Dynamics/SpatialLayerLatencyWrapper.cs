using System;
using System.Collections.Generic;

using System.Collections;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.SpatialTools;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// <para>
    /// Each SpatialLayerLatencyWrapper (and SpatialValue within it) takes care of processing one column of data in the queueing buffer.
    /// </para>
    /// </summary>
    public class SpatialLayerLatencyWrapper : ISpatialLayerLatencyWrapper
    {
        #region Cascade Members

        private SpatialLayerLatencyWrapper _cascadeSource;
        private long _cascadeTime = Int64.MaxValue;
        private SpatialLayerLatencyWrapper _previousSpatialLayer;
        private ArrayList _spatialValues = new ArrayList();
        private Hashtable _htDeprecatedCascadeSpatialValues = new Hashtable(4);
        private bool _cascadeInit;

        #endregion

        #region Private Members

        private DefPointShapeLayer _defPointShapeLayer;

        private MultiVariableTimeShifter _timeShifter;

        private DataValue _dvX;
        private DataValue _dvY;

        private double _cachedX;
        private double _cachedY;

        private long _time;

        private bool _isXYSet;

        private int _forwardShift;

        private static int _lastSpatialValueCount;

        private bool _isBeingCascaded;

        /// <summary>
        /// Keeps a list of the extra DataValueFilter's that are added to support
        /// ComputePerAreaFilters that are built based on the Wrapper SpatialValues,
        /// but are not automatically connected to the latency pipeline.
        /// </summary>
        private ArrayList _dataValueFilters;

        private Hashtable _harvestDataFilters;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uomSource"></param>
        /// <param name="uomTarget"></param>
        public SpatialLayerLatencyWrapper(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, SpatialLayerLatencyWrapper spatialLayerLatencyWrapperCascade)
        {
            _cascadeSource = spatialLayerLatencyWrapperCascade;
            _previousSpatialLayer = spatialLayerLatencyWrapperCascade;
            _defPointShapeLayer = new DefPointShapeLayer(uomSource, uomTarget);
            _cascadeInit = false;

            BeginUpdate();

            if (_cascadeSource != null)
            {
                // A cascaded layer shares the source's time-shifter, X/Y data values and filter
                // collections instead of creating its own, so everything stays on one time base.
                _isXYSet = _cascadeSource._isXYSet;

                _timeShifter = _cascadeSource._timeShifter;

                _cascadeSource.IsBeingCascaded = true;

                // Set X and Y DataValue members
                _dvX = _cascadeSource._dvX; // We want to cascade X and Y instead of creating new ones
                _dvY = _cascadeSource._dvY; // We want to cascade X and Y instead of creating new ones

                // Set X and Y cached values
                _cachedX = _cascadeSource._cachedX;// We want to cascade X and Y instead of creating new ones
                _cachedY = _cascadeSource._cachedY; // We want to cascade X and Y instead of creating new ones

                // Set Time
                _time = _cascadeSource._time;

                // _dataValueFilters
                _dataValueFilters = _cascadeSource._dataValueFilters; // Ref

                _harvestDataFilters = _cascadeSource._harvestDataFilters; // Ref

                // Every spatial value of the source, and every value the source itself inherited,
                // is carried here until a matching value added on this layer replaces it.
                foreach (WrapperSpatialValueDataBase wsv in _cascadeSource._spatialValues)
                {
                    _htDeprecatedCascadeSpatialValues.Add(wsv, null);
                }

                foreach (WrapperSpatialValueDataBase wsv in _cascadeSource._htDeprecatedCascadeSpatialValues.Keys)
                {
                    _htDeprecatedCascadeSpatialValues.Add(wsv, null);
                }
            }
            else
            {
                _isXYSet = false;
                _timeShifter = new MultiVariableTimeShifter();
                IsBeingCascaded = false;

                // MaxDelay is also the largest jump in Time that is accepted before the queue is
                // drained.
                _timeShifter.MaxDelay = 50000;
                _timeShifter.LogInterval = 1000; // ms

                // Set X and Y DataValue members
                _dvX = new DataValue(TimeShifter, 0);
                TimeShifter.AddDataValue(_dvX);
                _dvY = new DataValue(TimeShifter, 0);
                TimeShifter.AddDataValue(_dvY);

                // Set Time
                _time = 0;

                // _dataValueFilters
                _dataValueFilters = new ArrayList(10);

                _harvestDataFilters = new Hashtable();
            }
        }

        /// <summary>
        /// Adds the X and Y values.
        /// This method is a requirement before each call to DataRowComplete().
        /// An ApplicationException will be thrown if this method is not called before
        /// a call to DataRowComplete().
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        public void AddXY(double x, double y)
        {
            if ((IsInTimeBufferQueueingMode()))
            {
                if (_isXYSet)
                    throw new ApplicationException(SpatialTools.ExtraAddXY);
                _cachedX = x;
                _cachedY = y;

                _isXYSet = true;
            }
            else
            {
                throw new ApplicationException(String.Format(SpatialTools.NotQueueing, "SpatialLayerLatencyWrapper.AddXY"));
            }
        }

        internal void ProcessTimeShifterRows()
        {
            // Each row the time-shifter releases is either written as a point, when both X and Y
            // are present, or skipped and its buffers cleared.
            while (TimeShifter.IsValueAvailable())
            {
                // The X value can also be set to null in the TimeShifter to skip processing a  row
                DataValueInstance dvX = _dvX.CachedValue;

                // Y cannot be null to have gotten this far in the process
                DataValueInstance dvY = _dvY.CachedValue;

                if ((dvX != null) && (dvY != null))
                {
                    Int64 time;
                    TimeShifter.Time(out time);

                    // _lastSpatialValueCount is static, so it is shared by every wrapper instance.
                    if (_lastSpatialValueCount != _spatialValues.Count)
                    {
                        _lastSpatialValueCount = _spatialValues.Count;
                    }

                    // The shifted values have to be read for the exit filters to see this row.
                    // This happens before SetXY and before the commits below.
                    _dvX.GetShiftedValue(); // Must call to trigger DataValueFilters
                    _dvY.GetShiftedValue(); // Must call to trigger DataValueFilters
                    UpdateCascadeTime(time);

                    // Go ahead and extract the current WrapperSpatialValue.Data values
                    // and add them to the shape

                    SetXY((double)dvX.Value, (double)dvY.Value);

                    // Set data values and shape
                    foreach (WrapperSpatialValueDataBase wsvd in _spatialValues)
                    {
                        wsvd.CommitToShape();
                    } // foreach

                    // Values inherited from the cascade source that have not yet been replaced by
                    // a value added on this layer are still written to every shape.
                    foreach (WrapperSpatialValueDataBase wsvd in _htDeprecatedCascadeSpatialValues.Keys)
                    {
                        wsvd.CommitToShape();
                    }
                } // if
                else
                {
                    Int64 time;
                    TimeShifter.Time(out time);
                    UpdateCascadeTime(time);

                    // Clean out the expired cache buffers
                    foreach (WrapperSpatialValueDataBase wsvd in _spatialValues)
                    {
                        wsvd.ClearBuffer();
                    }
                    foreach (WrapperSpatialValueDataBase wsvd in _htDeprecatedCascadeSpatialValues.Keys)
                    {
                        wsvd.ClearBuffer();
                    }
                } // else
                // Leftover cached entries are cleared on every pass, whichever branch ran, so the
                // next available row starts out empty.
                _timeShifter.ClearRemainingDataValuesCache();
            } // while
        } // ProcessTimeShifterRows()

        /// <summary>
        ///  This signals that a SpatialShape has completed being filled at each level
        ///  and should be committed to the shape layer here.
        ///  Note that an ApplicationException will be thrown if this is called before
        ///  AddXY() is previously called.
        /// </summary>
        public void DataRowComplete()
        {
            // Outside queueing mode this call does nothing; it does not throw.
            if ((IsInTimeBufferQueueingMode()))
            {
                if (!_isXYSet)
                    throw new ApplicationException(SpatialTools.AddXYBeforeComplete);

                // Register for cascading
                RegisterCascadeTime(_time); // OK since they are Int64

                TimeShifter.AddTime(_time);

                // TimeShifters source values need to be set before next line to
                // get aligned data in Buffer
                _dvX.AddValue(_cachedX);
                _dvY.AddValue(_cachedY);
                // The flag is reset so that the next row needs a new AddXY call; a second AddXY
                // without a DataRowComplete in between throws.
                _isXYSet = false; // Even though it's set to null in TS

                // Call MoveCacheToBuffer()
                foreach (WrapperSpatialValueDataBase sv in _spatialValues)
                {
                    sv.MoveCacheToBuffer();
                }

                // Dump any values that are now available in the time-shifter
                ProcessTimeShifterRows();
            }
        } // DataRowComplete()

        /// <summary>
        /// Creates the per area filter.
        /// </summary>
        /// <param name="spatialValuePerSecond">The spatial value per second.</param>
        /// <param name="spatialValueDistance">The spatial value distance.</param>
        public ComputePerAreaFilter CreatePerAreaFilter(ISpatialValue spatialValuePerSecond, ISpatialValue spatialValueDistance)
        {
            WrapperSpatialValueDataBase wsvdPerSecond = spatialValuePerSecond as WrapperSpatialValueDataBase;
            if (wsvdPerSecond != null)
            {
                WrapperSpatialValueDataBase wsvdDistance = spatialValueDistance as WrapperSpatialValueDataBase;
                if (wsvdDistance != null)
                {
                    // Account for timeShiftFunnelFilter
                    ComputePerAreaFilter computePerAreaFilter = new ComputePerAreaFilter();
                    computePerAreaFilter.DataValue = wsvdPerSecond.DataValue;
                    computePerAreaFilter.DataValueDistance = wsvdDistance.DataValue;
                    TimeShifter.AddExitFilter(computePerAreaFilter);
                    _dataValueFilters.Add(computePerAreaFilter);
                    return computePerAreaFilter;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the status transition filter.
        /// </summary>
        /// <param name="spatialValueStatus">The spatial value status.</param>
        /// <returns></returns>
        public StatusTransitionFilter CreateStatusTransitionFilter(ISpatialValue spatialValueStatus)
        {
            WrapperSpatialValueDataBase wsvd = spatialValueStatus as WrapperSpatialValueDataBase;
            if (wsvd != null)
            {
                StatusTransitionFilter statusTransitionFilter = new StatusTransitionFilter();
                statusTransitionFilter.DataValue = wsvd.DataValue;
                statusTransitionFilter.OnTransitionDelay = 2000; // Could open this up to be a variable later
                statusTransitionFilter.OffTransitionDelay = 2000; // Could open this up to be a variable later
                TimeShifter.AddExitFilter(statusTransitionFilter);
                _dataValueFilters.Add(statusTransitionFilter);
                return statusTransitionFilter;
            }
            return null;
        }

        /// <summary>
        /// Sets the the log interval attribute to be used in the queueing mechanism
        /// </summary>
        public void SetLogInterval(RallaRia.UnitSystem.INumber logInterval)
        {
            if (logInterval != null && !logInterval.IsNull)
            {
                if (_timeShifter != null)
                {
                    logInterval.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["ms"];
                    // Zero or a negative value falls back to the default of 1000 ms.
                    if (logInterval.TargetValue <= 0)
                    {
                        _timeShifter.LogInterval = 1000; // ms
                    }
                    else
                    {
                        _timeShifter.LogInterval = (uint)logInterval.TargetValue;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the harvest data filter.
        /// </summary>
        /// <param name="svHarvest">The spatial value representing harvest.</param>
        /// <param name="svStatus">The spatial value representing status.</param>
        /// <param name="svDistance">The spatial value representing distance.</param>
        /// <param name="width">The harvest width.</param>
        /// <returns></returns>
        public IHarvestDataFilter CreateHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svStatus, ISpatialValue svDistance, RallaRia.UnitSystem.INumber width)
        {
            HarvestDataFilter harvestDataFilter = null;

            WrapperSpatialValueDataBase wsvdHarvest = svHarvest as WrapperSpatialValueDataBase;
            if (wsvdHarvest != null)
            {
                WrapperSpatialValueDataBase wsvdStatus = svStatus as WrapperSpatialValueDataBase;
                if (wsvdStatus != null)
                {
                    harvestDataFilter = new HarvestDataFilter();
                    harvestDataFilter.DataValue = wsvdHarvest.DataValue;
                    harvestDataFilter.DataValueStatus = wsvdStatus.DataValue;
                    harvestDataFilter.DataValueX = _dvX;
                    harvestDataFilter.DataValueY = _dvY;

                    WrapperSpatialValueDataBase wsvdDistance = svDistance as WrapperSpatialValueDataBase;
                    if (wsvdDistance != null)
                    {
                        harvestDataFilter.DataValueDistance = wsvdDistance.DataValue;
                    }

                    harvestDataFilter.Width = width;

                    // This filter is attached to the harvest data value rather than to the
                    // time-shifter, unlike the per-area and status filters.
                    wsvdHarvest.DataValue.AddExitFilter(harvestDataFilter);

                    _dataValueFilters.Add(harvestDataFilter);
                    // Only one harvest filter is kept per harvest value; creating another for the
                    // same value replaces it in this table.
                    _harvestDataFilters[wsvdHarvest] = harvestDataFilter;
                }
            }
            return harvestDataFilter;
        }

        public MultiSectionTransitionFilter CreateMultiSectionStatusTransitionFilter(ISpatialValue spatialValueStatus, ICollection<ISpatialSection> sections)
        {
            WrapperSpatialValueDataBase wsvd = spatialValueStatus as WrapperSpatialValueDataBase;
            if (wsvd != null)
            {
                MultiSectionTransitionFilter multiSectionTransitionFilter = new MultiSectionTransitionFilter();
                multiSectionTransitionFilter.DataValue = wsvd.DataValue;
                multiSectionTransitionFilter.OnTransitionDelay = 2000; // Could open this up to be a variable later
                multiSectionTransitionFilter.OffTransitionDelay = 2000; // Could open this up to be a variable later

                foreach (ISpatialSection section in sections)
                {
                    WrapperSpatialValueDataBase w = section.StatusDataValue as WrapperSpatialValueDataBase;
                    if (w != null)
                    {
                        multiSectionTransitionFilter.AddSectionStatusDataValue(w.DataValue);
                    }
                }

                TimeShifter.AddExitFilter(multiSectionTransitionFilter);
                _dataValueFilters.Add(multiSectionTransitionFilter);
                return multiSectionTransitionFilter;
            }
            return null;
        }

        /// <summary>
        /// Creates the multi-section harvest data filter.
        /// </summary>
        /// <param name="svHarvest">The spatial value representing harvest.</param>
        /// <param name="svDistance">The spatial value representing distance.</param>
        /// <param name="sections">The sections.</param>
        public IHarvestDataFilter CreateMultiSectionHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svDistance, ICollection<ISpatialSection> sections)
        {
            MultiSectionHarvestDataFilter multiSectionHarvestDataFilter = null;

            WrapperSpatialValueDataBase wsvdHarvest = svHarvest as WrapperSpatialValueDataBase;
            if (wsvdHarvest != null)
            {
                multiSectionHarvestDataFilter = new MultiSectionHarvestDataFilter();
                multiSectionHarvestDataFilter.DataValue = wsvdHarvest.DataValue;
                multiSectionHarvestDataFilter.DataValueX = _dvX;
                multiSectionHarvestDataFilter.DataValueY = _dvY;

                WrapperSpatialValueDataBase wsvdDistance = svDistance as WrapperSpatialValueDataBase;
                if (wsvdDistance != null)
                {
                    multiSectionHarvestDataFilter.DataValueDistance = wsvdDistance.DataValue;
                }

                foreach (ISpatialSection section in sections)
                {
                    WrapperSpatialValueDataBase w = section.StatusDataValue as WrapperSpatialValueDataBase;
                    if (w != null)
                    {
                        multiSectionHarvestDataFilter.AddSection(section.Width, section.Offset, w.DataValue);
                    }
                }

                wsvdHarvest.DataValue.AddExitFilter(multiSectionHarvestDataFilter);

                _dataValueFilters.Add(multiSectionHarvestDataFilter);
                _harvestDataFilters[wsvdHarvest] = multiSectionHarvestDataFilter;
            }
            return multiSectionHarvestDataFilter;
        }

        #region DeviceSelfClock LatencyWrapperControl Support
        #region Public Methods and Properties

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        public Int64 Time
        {
            set
            {
                if (_timeShifter != null)
                {
                    // A jump of more than MaxDelay either way, backward or forward, counts as a
                    // break in the stream. The queue is drained before _time changes so that the
                    // rows already held are not aligned with the new time.
                    if (_time - value > _timeShifter.MaxDelay)
                        RecycleQueue();
                    else if (value - _time > _timeShifter.MaxDelay)  // Time reversal
                        RecycleQueue();
                }
                _time = value;
            }
            get
            {
                return _time;
            }
        }

        /// <summary>
        /// This method should only ever be called once per wrapper.
        /// This method can only be called during a "load-time" or preprocessing stage of queueing.
        /// </summary>
        public void SetForwardShift()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// For internal use only. Use AddXY(double x, double y) instead.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// 
        private void SetXY(double x, double y)
        {
            // A cascaded layer makes its point on the root layer, because the chain shares a
            // single time-shifter and X/Y stream.
            if (_cascadeSource != null)
            {
                _cascadeSource.SetXY(x, y);
                return;
            }
            IPoint pt = (IPoint)_defPointShapeLayer.NewShape();
            pt.SetXY(x, y);
        }

        private void RegisterCascadeTime(Int64 time)
        {
            if (_cascadeSource != null)
            {
                _cascadeSource.RegisterCascadeTime(time);
            }
            // Only the first registered time is kept. _cascadeTime is that time plus
            // _forwardShift, and it stays at Int64.MaxValue until then.
            if ((IsBeingCascaded) && (!_cascadeInit))
            {
                _cascadeTime = time + _forwardShift;
                _cascadeInit = true;
            }
        }

        /// <summary>
        /// The root returns true once time reaches _cascadeTime. A cascaded layer asks its source
        /// and, on completion, detaches from it and drops the inherited values; the result it
        /// returns is always false.
        /// </summary>
        private bool IsCascadeComplete(Int64 time)
        {
            if (_cascadeSource != null)
            {
                bool isComplete = _cascadeSource.IsCascadeComplete(time);
                if (isComplete)
                {
                    foreach (WrapperSpatialValueDataBase wsvd in _spatialValues)
                    {
                        wsvd.CascadeComplete();
                    }
                    _cascadeSource.IsBeingCascaded = false;
                    _cascadeSource = null;
                    _htDeprecatedCascadeSpatialValues.Clear();
                }
            }
            else if ((time >= _cascadeTime))
            {
                return true;
            }
            return false;
        }

        private void UpdateCascadeTime(Int64 time)
        {
            IsCascadeComplete(time);
        }

        private void IncrementCascadeLevel(ref int cascadeLevel)
        {
            if (_cascadeSource != null)
            {
                _cascadeSource.IncrementCascadeLevel(ref cascadeLevel);
            }
            cascadeLevel++;
        }
        #endregion
        #endregion

        #region DefPointShapeLayer Support

        #region ISpatialValue (DefPointShapeLayer) Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="representation"></param>
        /// <returns></returns>
        public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade)
        {
            // A value passed in as the cascade origin is no longer inherited; from here on the new
            // wrapper value takes its place.
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            // When no origin is given on a cascaded layer, a matching value is first created on
            // the source layer, so that each level keeps its own column.
            if ((_cascadeSource != null) && (spatialValueCascade == null))
            {
                spatialValueCascade = _cascadeSource.AddSpatialValueDefinedType(representation, spatialValueCascade);
            }

            ISpatialValueDefinedType svd = _defPointShapeLayer.AddSpatialValueDefinedType(representation);
            WrapperSpatialValueDefinedType wsvd = new WrapperSpatialValueDefinedType(this, svd, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvd.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvd);

            return wsvd;
        }

        public ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            ISpatialValueDefinedType svd = _defPointShapeLayer.AddSpatialICValueDefinedType(representation);
            WrapperSpatialValueDefinedType wsvd = new WrapperSpatialValueDefinedType(this, svd, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvd.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvd);

            return wsvd;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="representation"></param>
        /// <param name="uomSource"></param>
        /// <param name="uomTarget"></param>
        /// <returns></returns>
        public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation representation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            if ((_cascadeSource != null) && (spatialValueCascade == null))
            {
                spatialValueCascade = _cascadeSource.AddSpatialValueRepresentationNumber(representation, uomSource, uomTarget, null);
            }

            ISpatialValueRepresentationNumber svr = _defPointShapeLayer.AddSpatialValueRepresentationNumber(representation, uomSource, uomTarget);
            WrapperSpatialValueRepresentationNumber wsvr = new WrapperSpatialValueRepresentationNumber(this, svr, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvr.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvr);

            // Handle any HarvestDataFilters that need to be adjusted
            if ((spatialValueCascade != null) && (_harvestDataFilters.Contains(spatialValueCascade)))
            {
                _harvestDataFilters[wsvr] = _harvestDataFilters[spatialValueCascade];
                _harvestDataFilters.Remove(spatialValueCascade);
            }

            return wsvr;
        }

        public ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(VariableRepresentation representation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            ISpatialValueRepresentationNumber svr = _defPointShapeLayer.AddSpatialICValueRepresentationNumber(representation, uomSource, uomTarget);
            WrapperSpatialValueRepresentationNumber wsvr = new WrapperSpatialValueRepresentationNumber(this, svr, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvr.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvr);

            // Handle any HarvestDataFilters that need to be adjusted
            if ((spatialValueCascade != null) && (_harvestDataFilters.Contains(spatialValueCascade)))
            {
                _harvestDataFilters[wsvr] = _harvestDataFilters[spatialValueCascade];
                _harvestDataFilters.Remove(spatialValueCascade);
            }

            return wsvr;
        }

        /// <summary>
        /// The host layer is responsible by contract to keep the number object around for the duration
        /// of the shape layer lifetime.
        /// </summary>
        /// <param name="uomSource">An example UOM to use on first entry</param>
        /// <param name="uomTarget">The target UOM desired for this value</param>
        /// <returns>An ISpatialValueNumber</returns>
        public ISpatialValueNumber AddSpatialValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            if ((_cascadeSource != null) && (spatialValueCascade == null))
            {
                spatialValueCascade = _cascadeSource.AddSpatialValue(uomSource, uomTarget, null);
            }

            ISpatialValueNumber svn = _defPointShapeLayer.AddSpatialValue(uomSource, uomTarget);
            WrapperSpatialValueNumber wsvn = new WrapperSpatialValueNumber(this, svn, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvn.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvn);

            // Handle any HarvestDataFilters that need to be adjusted
            if ((spatialValueCascade != null) && (_harvestDataFilters.Contains(spatialValueCascade)))
            {
                _harvestDataFilters[wsvn] = _harvestDataFilters[spatialValueCascade];
                _harvestDataFilters.Remove(spatialValueCascade);
            }

            return wsvn;

        }

        public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            if ((_cascadeSource != null) && (spatialValueCascade == null))
            {
                spatialValueCascade = _cascadeSource.AddSpatialICValue(uomSource, uomTarget, null);
            }

            ISpatialValueNumber svn = _defPointShapeLayer.AddSpatialICValue(uomSource, uomTarget);
            WrapperSpatialValueNumber wsvn = new WrapperSpatialValueNumber(this, svn, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvn.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvn);

            // Handle any HarvestDataFilters that need to be adjusted
            if ((spatialValueCascade != null) && (_harvestDataFilters.Contains(spatialValueCascade)))
            {
                _harvestDataFilters[wsvn] = _harvestDataFilters[spatialValueCascade];
                _harvestDataFilters.Remove(spatialValueCascade);
            }

            return wsvn;
        }

        /// <summary>
        /// The host layer is responsible by contract to keep the number object around for the duration
        /// of the shape layer lifetime.
        /// </summary>
        /// <returns>An ISpatialValueInt32</returns>
        public ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            if ((_cascadeSource != null) && (spatialValueCascade == null))
            {
                spatialValueCascade = _cascadeSource.AddSpatialValueInt32(null);
            }

            ISpatialValueInt32 svi32 = _defPointShapeLayer.AddSpatialValueInt32();
            WrapperSpatialValueInt32 wsvi32 = new WrapperSpatialValueInt32(this, svi32, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvi32.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvi32);

            return wsvi32;
        }

        public ISpatialValueInt32 AddSpatialICValueInt32(ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            ISpatialValueInt32 svi32 = _defPointShapeLayer.AddSpatialICValueInt32();
            WrapperSpatialValueInt32 wsvi32 = new WrapperSpatialValueInt32(this, svi32, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvi32.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvi32);

            return wsvi32;
        }

        /// <summary>
        /// The host layer is responsible by contract to keep the number object around for the duration
        /// of the shape layer lifetime.
        /// </summary>
        /// <returns>An ISpatialValueBool</returns>
        public ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            if ((_cascadeSource != null) && (spatialValueCascade == null))
            {
                spatialValueCascade = _cascadeSource.AddSpatialValueBool(null);
            }

            ISpatialValueBool svb = _defPointShapeLayer.AddSpatialValueBool();
            WrapperSpatialValueBool wsvb = new WrapperSpatialValueBool(this, svb, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvb.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvb);

            return wsvb;
        }
        /// <summary>
        /// The host layer is responsible by contract to keep the number object around for the duration
        /// of the shape layer lifetime.
        /// </summary>
        /// <returns>An ISpatialValueDouble</returns>
        public ISpatialValueDouble AddSpatialValueDouble(ISpatialValue spatialValueCascade)
        {
            if ((spatialValueCascade != null) && (_htDeprecatedCascadeSpatialValues != null) && (_htDeprecatedCascadeSpatialValues.Contains(spatialValueCascade)))
            {
                _htDeprecatedCascadeSpatialValues.Remove(spatialValueCascade);
            }

            ISpatialValueDouble svb = _defPointShapeLayer.AddSpatialValueDouble();
            WrapperSpatialValueDouble wsvd = new WrapperSpatialValueDouble(this, svb, spatialValueCascade as WrapperSpatialValueDataBase);
            wsvd.CascadeFrom(spatialValueCascade);
            _spatialValues.Add(wsvd);

            return wsvd;
        }
        #endregion
        #region ISpatialShapeLayer

        /// <summary>
        /// Gets the shape count.
        /// </summary>
        /// <value>The shape count.</value>
        public long ShapeCount
        {
            get 
            {
                if (IsInTimeBufferQueueingMode())
                    throw new ApplicationException(String.Format(SpatialTools.FinishProcessing, "ShapeCount", "SpatialLayerLatencyWrapper"));
                return _defPointShapeLayer.ShapeCount; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public SpatialShapeLayerType ShapeLayerType
        {
            get { return _defPointShapeLayer.ShapeLayerType; }
        }

        /// <summary>
        /// 
        /// </summary>
        public void ResetShapeCursor()
        {
            if (IsInTimeBufferQueueingMode())
                throw new ApplicationException(String.Format(SpatialTools.FinishProcessing, "ResetShapeCursor", "SpatialLayerLatencyWrapper"));
            _defPointShapeLayer.ResetShapeCursor();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextShape()
        {
            if (IsInTimeBufferQueueingMode())
                throw new ApplicationException(String.Format(SpatialTools.FinishProcessing, "MoveToNextShape", "SpatialLayerLatencyWrapper"));
            return _defPointShapeLayer.MoveToNextShape();
        }

        /// <summary>
        /// Gets the current shape.
        /// </summary>
        /// <returns></returns>
        public IShape CurrentShape
        {
            get
            {
                if (IsInTimeBufferQueueingMode())
                    throw new ApplicationException(String.Format(SpatialTools.FinishProcessing, "CurrentShape", "SpatialLayerLatencyWrapper"));
                return _defPointShapeLayer.CurrentShape;
            }
        }

        /// <summary>
        /// Creates the new shape.
        /// </summary>
        /// <returns></returns>
        public IShape NewShape()
        {
            if ((IsInTimeBufferQueueingMode()))
                throw new ApplicationException(String.Format(SpatialTools.DoNotQueue, "SpatialLayerLatencyWrapper.NewShape"));
            // It's possible to create a new shape without this method
            // being manually called when adding SVs.
            return _defPointShapeLayer.NewShape();
        }
        #endregion

        #region ISpatialLayer members

        /// <summary>
        /// Gets the type of the spatial layer.
        /// </summary>
        /// <value>The type of the spatial layer.</value>
        public SpatialLayerType SpatialLayerType
        {
            get { return _defPointShapeLayer.SpatialLayerType; }
        }

        /// <summary>
        /// Gets the extent.
        /// </summary>
        /// <value>The extent.</value>
        public ISpatialExtent Extent
        {
            get
            { 
                if ((IsInTimeBufferQueueingMode()))
                    throw new ApplicationException(String.Format(SpatialTools.DoNotQueue, "SpatialLayerLatencyWrapper.Extent.get"));
                return _defPointShapeLayer.Extent;
            }
        }

        /// <summary>
        /// Gets the target unit of measure.
        /// </summary>
        /// <value>The target unit of measure.</value>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return _defPointShapeLayer.TargetUnitOfMeasure; }
        }

        /// <summary>
        /// Note:
        /// This brings up a completely new discussion as to whether or not having
        /// a BeginUpdate() and an EndUpdate() in each and every call to .NewShape()
        /// is the most efficient approach vs. just exposing these methods to
        /// client users so that they can surround a batch of calls to NewShape().
        /// </summary>
        public void BeginUpdate()
        {
            _defPointShapeLayer.BeginUpdate();
        }

        /// <summary>
        /// Note:
        /// This brings up a completely new discussion as to whether or not having
        /// a BeginUpdate() and an EndUpdate() in each and every call to .NewShape()
        /// is the most efficient approach vs. just exposing these methods to
        /// client users so that they can surround a batch of calls to NewShape().
        /// </summary>
        public void EndUpdate()
        {
            _defPointShapeLayer.EndUpdate();
        }
        #endregion
        #endregion


        #region Latency Management
        internal MultiVariableTimeShifter TimeShifter
        {
            get { return _timeShifter; }
        }

        internal bool IsInTimeBufferQueueingMode()
        {
            if (TimeShifter != null && TimeShifter.MorePoints)
                return true;
            else
                return false;
        }

        public void CompleteQueuing()
        {
            if (IsInTimeBufferQueueingMode())
            {
                // If we have a remaining X/Y Value, it needs to be added
                if (_isXYSet)
                {
                    // Adds the rows similarly to DataRowComplete()
                    TimeShifter.AddTime(_time);
                    _dvX.AddValue(_cachedX);
                    _dvY.AddValue(_cachedY);

                    // Call MoveCacheToBuffer()
                    foreach (WrapperSpatialValueDataBase sv in _spatialValues)
                    {
                        sv.MoveCacheToBuffer();
                    }
                }

                // MorePoints must be set to false before the final ProcessTimeShifterRows, so the
                // time-shifter releases the rows it was still holding back. It is closed and set
                // to null only after that, because IsInTimeBufferQueueingMode returns false once
                // it is null.
                _timeShifter.MorePoints = false;
                ProcessTimeShifterRows();
                _timeShifter.Close();
                _timeShifter = null;
                EndUpdate();
            }
            // End Queueing - Clean up per area stuff

            foreach (DictionaryEntry de in _harvestDataFilters)
            {
                // Each harvest filter may still hold a total that was never assigned to a row;
                // that remainder is spread over the recorded points of this layer and of the
                // layers it cascades from.
                IHarvestDataFilter harvestDataFilter = (IHarvestDataFilter)de.Value;
                INumber total = harvestDataFilter.ClearAccumulator();
                if (!NorvaZo.IsNull(total))
                {
                    // M counts the shapes along the chain of layers whose harvest value follows
                    // the PreviousSpatialValue links, walking back one layer per step until either
                    // link runs out.
                    Int64 M = 0;

                    SpatialLayerLatencyWrapper w = this;
                    ISpatialValueUomNumber i = de.Key as ISpatialValueUomNumber;
                    while(i != null && w != null)
                    {
                        M += w.ShapeCount;
                        i = ((WrapperSpatialValueBase)i).PreviousSpatialValue as ISpatialValueUomNumber;
                        w = w._previousSpatialLayer;
                    }
                    // The count is halved, so the per-point share N below is doubled. Example: 3
                    // layers of 40, 40 and 20 shapes give M = 100, then 50, and a total of 500
                    // gives N = 10.
                    M /= 2;

                    // Create N (yield-only approximation to start)
                    INumber N = (INumber)((ICloneable)total).Clone();
                    // If M is still zero here, the division has no usable count of points to work
                    // with.
                    N.SetSource(total.SourceUnitOfMeasure, total.SourceValue / M);
                    // N is held to at least 1 so that each point with harvest takes a real share
                    // and the total keeps shrinking on every pass.
                    if (N.SourceValue < 1)
                        N.SetSource(total.SourceUnitOfMeasure, 1); // Yield-based assumption at this point // This code assures some progression vs. endless looping later

                    w = this;
                    i = de.Key as ISpatialValueUomNumber;
                    // Points are given N each, starting with this layer and moving back through
                    // earlier layers, until the total reaches zero. Only points that already carry
                    // a positive harvest value receive a share.
                    while (i != null && w != null && total.SourceValue > 0)
                    {
                        // ResetShapeCursor and MoveToNextShape throw while queueing, so this loop
                        // relies on queueing having already ended above.
                        w.ResetShapeCursor();
                        while (w.MoveToNextShape())
                        {
                            INumber H = i.Number;
                            if (!NorvaZo.IsNull(H) && H.SourceValue > 0)
                            {
                                // When less than N is left, the last point takes the whole
                                // remainder and the total is set to zero, so no more than the
                                // accumulated amount is ever handed out.
                                if (NorvaZo.GreaterThanOrEqual(total, N))
                                {
                                    H.AddInPlace(N);
                                    total.SubtractInPlace(N);
                                }
                                else
                                {
                                    H.AddInPlace(total);
                                    total.SetSource(total.SourceUnitOfMeasure, 0);
                                }
                            }
                        }
                        i = ((WrapperSpatialValueBase)i).PreviousSpatialValue as ISpatialValueUomNumber;
                        w = w._previousSpatialLayer;
                    }
                }
            }
            // This call also clears every earlier layer in the chain, so no wrapper in the cascade
            // can queue again after this point.
            ClearQueueingObjectReferences();
        }

        /// <summary>
        /// Clear the time-shifter queue and reset it in the case of an discontinuity in the data stream
        /// </summary>
        private void RecycleQueue()
        {
            // Process any remaining rows in the queue
            if (IsInTimeBufferQueueingMode())
            {
                // Setting MorePoints to false briefly drains the queue up to now; setting it back
                // to true resumes queueing for the values that follow the gap.
                _timeShifter.MorePoints = false;
                ProcessTimeShifterRows();
                _timeShifter.MorePoints = true;
            }
        }

        private void ClearQueueingObjectReferences()
        {
            ClearQueueingObjectReferences(true);
        }

        private void ClearQueueingObjectReferences(bool clearChain)
        {
            SpatialLayerLatencyWrapper prevWrapper = _previousSpatialLayer;

            // Only the outermost call walks the chain; the earlier layers are passed false so that
            // none of them walks it again.
            if (clearChain)
                for (; prevWrapper != null; prevWrapper = prevWrapper._previousSpatialLayer)
                    prevWrapper.ClearQueueingObjectReferences(false);

            foreach (WrapperSpatialValueDataBase wsvd in _spatialValues)
            {
                wsvd.ClearQueueingObjectReferences();
            }
            _previousSpatialLayer = null;
            _dataValueFilters.Clear();
            _dataValueFilters = null;
            _cascadeSource = null;
            _htDeprecatedCascadeSpatialValues.Clear();
            _htDeprecatedCascadeSpatialValues = null;

            _dvX = null;
            _dvY = null;
            _harvestDataFilters.Clear();

            _harvestDataFilters.Clear();
            EndUpdate();
            _timeShifter = null;
        }
        #endregion
        #region Debugging Support

public int CascadeLevel
{
// The count is 1 for a layer with no cascade source and goes up by one for each source above it.
get { int i = 0; IncrementCascadeLevel(ref i); return i; }
}

private bool IsBeingCascaded
{
get { return _isBeingCascaded; }
set
{
_isBeingCascaded = value;
}
}
#endregion
    }
}
