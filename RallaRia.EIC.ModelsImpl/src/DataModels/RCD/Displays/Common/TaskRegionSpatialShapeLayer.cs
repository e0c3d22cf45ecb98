using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// Implements ILogTaskRegionSpatialShapeLayer, works with ModelsImpl LogTaskRegion classes.
    /// Manages lat lon latency of time, x, and y.
    /// 
    /// 6.0 Added a ISpatialValueNumber time to the latency list.  If the caller wants to queue
    /// spatial values relative to the timestamp of the first data row of the task region, they
    /// can add their own ISpatialValueNumber to the latency list and use it when constructing
    /// filters and calculations.  The numeric value stored in the Time on each data
    /// row is milliseconds from task start, but the Time member returns System.DateTime.
    /// </summary>
    public class TaskRegionSpatialShapeLayer : ILogTaskRegionSpatialShapeLayer
    {
        /// <summary>
        /// The task region owns the log header; start time and the active navigation reference are
        /// read through it on every access, never cached here.
        /// </summary>
        private InitialBlockTypeLogTaskRegion _taskRegion;
        /// <summary>
        /// Unit objects are looked up once per type; the time spatial value is always stored and
        /// targeted in milliseconds.
        /// </summary>
        private static readonly UnitOfMeasure _msUOM = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        private static readonly UnitOfMeasure _arcdegUOM = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

        /// <summary>
        /// Constructor
        /// </summary>
        public TaskRegionSpatialShapeLayer(InitialBlockTypeLogTaskRegion taskRegion)
        {
            ModelUtil.VerifyNotNull(taskRegion, "taskRegion");
            _taskRegion = taskRegion;
        }

        /// <summary>
        /// Set by Initialize and cleared by CompleteQueuing, so Parent is non-null only while rows
        /// are still being queued.
        /// </summary>
        private TaskRegionSpatialShapeLayer _parent;
        /// <summary>
        /// Returns the cascade source passed to Initialize, or null once queuing is complete.
        /// </summary>
        public ILogTaskRegionSpatialShapeLayer Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Returns true if the _latencyWrapper is a SpatialLayerNullLatencyWrapper.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "ISpatialLayerLatencyWrapper validated in constructor")]
        public bool UsesNullLatency
        {
            // Before Initialize the wrapper is null, so this reports false rather than throwing.
            get { return _latencyWrapper is SpatialLayerNullLatencyWrapper; }
        }

        private ISpatialLayerLatencyWrapper _latencyWrapper;
        /// <summary>
        /// Allows access to the latency wrapper.
        /// </summary>
        public ISpatialLayerLatencyWrapper LatencyWrapper
        {
            get { return _latencyWrapper; }
        }

        /// <summary>
        /// Specifies the offset relative to the start time in the log row.
        /// </summary>
        public long PointTime
        {
            // Every member that forwards to _latencyWrapper throws NullReferenceException until
            // Initialize has run.
            get { return _latencyWrapper.Time; }
            set { _latencyWrapper.Time = value; }
        }

        /// <summary>
        /// This object is ILogHeader.LocalTimeStamp
        /// </summary>
        public DateTime StartTime
        {
            get { return _taskRegion.LocalTimeStamp; }
            set { _taskRegion.LocalTimeStamp = value; }
        }

        /// <summary>
        /// This object is ILogHeader.LocalTimeStamp, updated for Utc
        /// </summary>
        public DateTime UtcStartTime
        {
            // ToUniversalTime treats an Unspecified kind as local, so a timestamp read without a
            // kind is shifted by the machine's offset.
            get { return StartTime.ToUniversalTime(); }
            set { StartTime = value.ToLocalTime(); }
        }

        private ISpatialValueNumber _time;
        /// <summary>
        /// Provides Time as an ISpatialValue.
        /// </summary>
        public ISpatialValueNumber SpatialValueTime
        {
            get { return _time; }
        }

        /// <summary>
        /// Read-Write ProviderCommand time
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "not thrown by assignments")]
        public DateTime Time
        {
            get
            {
                // A layer whose time value was never set yields DateTime.MinValue instead of
                // StartTime.
                if (_time != null && _time.Value != null)
                    return StartTime + new TimeSpan(0, 0, 0, 0, (int)_time.Value.TargetValue);
                return new DateTime(1, 1, 1, 0, 0, 0, 0);
            }
            set
            {
                var time = new BaseNumber(0, _msUOM);
                // The first assigned time becomes the start when none is set yet, so that row's
                // offset is 0 ms.
                if (StartTime == default(DateTime))
                    StartTime = value;
                // Offsets are relative to StartTime; a value earlier than the start produces a
                // negative offset.
                time.SetSource(_msUOM, (value - StartTime).TotalMilliseconds);
                _time.Value = time;
                // The target unit is set after assignment so the value reads back in milliseconds
                // regardless of what the new number carried.
                _time.Value.TargetUnitOfMeasure = _msUOM;
            }
        }

        /// <summary>
        /// Returns Time.ToUniversalTime().
        /// </summary>
        public DateTime UtcTime
        {
            get { return Time.ToUniversalTime(); }
            set { Time = value.ToLocalTime(); }
        }

        /// <summary>
        /// ITaskRegionLayer.Latitude of the active navigation reference.
        /// </summary>
        public ISpatialValueRepresentationNumber Latitude
        {
            get { return ActiveNavRef.Latitude; }
        }

        /// <summary>
        /// ITaskRegionLayer.Longitude.
        /// </summary>
        public ISpatialValueRepresentationNumber Longitude
        {
            get { return ActiveNavRef.Longitude; }
        }

        /// <summary>
        /// ITaskRegionLayer.DeltaDistance.
        /// </summary>
        public ISpatialValueRepresentationNumber DeltaDistance
        {
            get { return ActiveNavRef.DeltaDistance; }
        }

        /// <summary>
        /// ITaskRegionLayer.DeltaTime.
        /// </summary>
        public ISpatialValueNumber DeltaTime
        {
            get { return ActiveNavRef.DeltaTime; }
        }

        /// <summary>
        /// ITaskRegionLayer.Heading.
        /// </summary>
        public ISpatialValueRepresentationNumber Heading
        {
            get { return ActiveNavRef.Heading; }
        }

        /// <summary>
        /// ITaskRegionLayer.Elevation.
        /// </summary>
        public ISpatialValueRepresentationNumber Elevation
        {
            get { return ActiveNavRef.Elevation; }
        }

        /// <summary>
        /// ITaskRegionLayer.GPSAccuracy.
        /// </summary>
        public ISpatialValueRepresentationNumber GPSAccuracy
        {
            get { return ActiveNavRef.GPSAccuracy; }
        }

        /// <summary>
        /// ITaskRegionLayer.GPSVerticalAccuracy.
        /// </summary>
        public ISpatialValueRepresentationNumber GPSVerticalAccuracy
        {
            get { return ActiveNavRef.GPSVerticalAccuracy; }
        }

        /// <summary>
        /// ITaskRegionLayer.SignalType
        /// </summary>
        public ISpatialValueDefinedType SignalType
        {
            get { return ActiveNavRef.SignalType; }
        }

        /// <summary>
        /// Resolved on each access, so position values follow whichever navigation reference the
        /// task region currently marks active.
        /// </summary>
        private INavigationReference ActiveNavRef
        {
            get { return _taskRegion.GetActiveNavigationReference(); }
        }

        /// <summary>
        /// The shape at the current position of the shape cursor.
        /// </summary>
        public IShape CurrentShape
        {
            get { return _latencyWrapper.CurrentShape; }
        }

        /// <summary>
        /// ISpatialLayer.SpatialLayerType, continuous.
        /// </summary>
        public SpatialLayerType SpatialLayerType
        {
            get { return _latencyWrapper.SpatialLayerType; }
        }

        /// <summary>
        /// ISpatialShapeLayer.SpatialShapeLayerType, Full.
        /// </summary>
        public SpatialShapeLayerType ShapeLayerType
        {
            get { return _latencyWrapper.ShapeLayerType; }
        }

        /// <summary>
        /// ISpatialLayer.Extent
        /// </summary>
        public ISpatialExtent Extent
        {
            get { return _latencyWrapper.Extent; }
        }

        /// <summary>
        /// ISpatialLayer.TargetUnitOfMeasure.
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return _latencyWrapper.TargetUnitOfMeasure; }
        }

        /// <summary>
        /// Gets the count of shapes in the layer.  Only valid when in-memory.
        /// Always validate return value, in memory layers return the number
        /// of shapes in the layer, while compress layers return 1, disk
        /// layers return UInt32.MaxValue.
        /// </summary>
        public long ShapeCount
        {
            get { return
                _latencyWrapper.ShapeCount; }
        }
        /// <summary>
        /// Creates a null or shared SpatialTools latency wrapper depending on useNullLatency.
        /// Sets LatencyWrapper LogInterval to ILogTaskRegion.LogInterval.
        /// Adds a time spatial value with millisecond units of measure to the latency list,
        /// cascading off the time spatial value of cascadeSource when cascadeSource is not null.
        /// </summary>
        /// <param name="cascadeSource"></param>
        /// <param name="useNullLatency"></param>
        public void Initialize(TaskRegionSpatialShapeLayer cascadeSource, bool useNullLatency)
        {
            // Kept only until CompleteQueuing so a child layer can cascade its values off this
            // layer's queue.
            _parent = cascadeSource;
            if (useNullLatency)
                _latencyWrapper = new SpatialLayerNullLatencyWrapper(_arcdegUOM, _arcdegUOM);
            else {
                // Cascading applies only when the parent uses the shared latency wrapper; a parent
                // with null latency gives no cascade source.
                var cascadeWrapper = _parent == null ? null : _parent.LatencyWrapper as SpatialLayerLatencyWrapper;
                _latencyWrapper = new SpatialLayerLatencyWrapper(_arcdegUOM, _arcdegUOM, cascadeWrapper);
            }
            // The log interval must be set before any spatial value is added, because the time
            // value is added straight after.
            _latencyWrapper.SetLogInterval(_taskRegion.LogInterval);
            // Time is always the first spatial value, cascading off the parent's time so both
            // layers stay aligned row by row.
            _time = AddSpatialValue(_msUOM, _msUOM, _parent == null ? null : _parent.SpatialValueTime);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValue
        /// </summary>
        public ISpatialValueNumber AddSpatialValue(UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade)
        {
            return _latencyWrapper.AddSpatialValue(sourceUOM, targetUOM, spatialValueCascade);
        }
        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialICValue
        /// </summary>
        public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade)
        {
            return _latencyWrapper.AddSpatialICValue(sourceUOM, targetUOM, spatialValueCascade);
        }
        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValueInt32
        /// </summary>
        public ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade)
        {
            return _latencyWrapper.AddSpatialValueInt32(spatialValueCascade);
        }
        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValueBool
        /// </summary>
        public ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade)
        {
            return _latencyWrapper.AddSpatialValueBool(spatialValueCascade);
        }
        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValueRepresentationNumber
        /// </summary>
        public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation vr, UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade)
        {
            return _latencyWrapper.AddSpatialValueRepresentationNumber(vr, sourceUOM, targetUOM, spatialValueCascade);
        }
        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValueDefinedType
        /// </summary>
        public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation dr, ISpatialValue spatialValueCascade)
        {
            return _latencyWrapper.AddSpatialValueDefinedType(dr, spatialValueCascade);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddXY
        /// </summary>
        public void AddXY(double x, double y)
        {
            _latencyWrapper.AddXY(x, y);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.DataRowComplete
        /// </summary>
        public void DataRowComplete()
        {
            _latencyWrapper.DataRowComplete();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.CompleteQueuing
        /// </summary>
        public void CompleteQueuing()
        {
            _latencyWrapper.CompleteQueuing();
            // Dropping the parent after queuing lets it be collected and makes Parent report
            // completion.
            _parent = null;
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.ResetShapeCursor
        /// </summary>
        public void ResetShapeCursor()
        {
            _latencyWrapper.ResetShapeCursor();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.MoveToNextShape
        /// </summary>
        public bool MoveToNextShape()
        {
            return _latencyWrapper.MoveToNextShape();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.NewShape
        /// </summary>
        public IShape NewShape()
        {
            return _latencyWrapper.NewShape();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.BeginUpdate
        /// </summary>
        public void BeginUpdate()
        {
            _latencyWrapper.BeginUpdate();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.EndUpdate
        /// </summary>
        public void EndUpdate()
        {
            _latencyWrapper.EndUpdate();
        }

        /// <summary>
        /// @category Filter Constructor default constructs a StatusTransitionFilter.
        /// </summary>
        internal StatusTransitionFilter CreateStatusTransitionFilter(ISpatialValue spatialValueStatus)
        {
            return _latencyWrapper.CreateStatusTransitionFilter(spatialValueStatus);
        }

        /// <summary>
        /// @category Filter Constructor default constructs a HarvestDataFilter.
        /// </summary>
        internal IHarvestDataFilter CreateHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svStatus, INumber width)
        {
            // Distance comes from the active navigation reference at the moment the filter is
            // built.
            return _latencyWrapper.CreateHarvestDataFilter(svHarvest, svStatus, DeltaDistance, width);
        }

        /// <summary>
        /// @category Filter Constructor default constructs a HarvestDataFilter.
        /// </summary>
        internal IHarvestDataFilter CreateMultiSectionHarvestDataFilter(ISpatialValue svHarvest,
          ICollection<ISpatialSection> sections)
        {
            // As with the single-section filter, distance is taken from the current active
            // navigation reference.
            return _latencyWrapper.CreateMultiSectionHarvestDataFilter(svHarvest, DeltaDistance, sections);
        }

        /// <summary>
        /// @category Filter Constructor default constructs a MultiSectionTransitionFilter.
        /// </summary>
        internal MultiSectionTransitionFilter CreateMultiSectionStatusTransitionFilter(ISpatialValue spatialValueStatus, 
            ICollection<ISpatialSection> sections)
        {
            return _latencyWrapper.CreateMultiSectionStatusTransitionFilter(spatialValueStatus, sections);
        }
    }
}
