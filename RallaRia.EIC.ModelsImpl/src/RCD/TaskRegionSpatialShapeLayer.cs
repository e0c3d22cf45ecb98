/*
 * Gives a task region a spatial shape layer: shapes, extents and spatial values go to a latency
 * wrapper that Initialize creates, while start time, log interval and navigation values come from
 * the wrapped task region. Initialize must run before any member that uses the wrapper or the
 * point-time value. Until then those members throw NullReferenceException. A layer can be chained
 * to a cascade source, another layer whose latency wrapper and time value the new wrapper and
 * values are linked to. CompleteQueuing ends queuing and drops that link.
 */
namespace RallaRia.EIC.ModelsImpl.RCD {
    using System;
    using System.Collections.Generic;
    using RallaRia.UnitSystem;
    using RallaRia.GISGeneral.Interfaces;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.SpatialTools.Dynamics;
    using RallaRia.RepresentationSystem;

    // the purpose of this class is to wrap the ShapeLayer
    // to make it easy to operate on the TaskRegions
    public class TaskRegionSpatialShapeLayer : ILogTaskRegionSpatialShapeLayer {
        /// <summary>
        /// Arc-degree and millisecond units, looked up once in the static constructor and shared by
        /// every instance.
        /// </summary>
        private static readonly UnitOfMeasure _defaultUom;
        private static readonly UnitOfMeasure _defaultMillisecondUom;
        private InitialBlockTypeLogTaskRegion m_taskRegion;
        /// <summary>
        /// Set by Initialize and cleared by CompleteQueuing, so Parent is null before
        /// initialization and after queuing completes.
        /// </summary>
        private TaskRegionSpatialShapeLayer m_cascadeSource;
        /// <summary>
        /// Null until Initialize runs, so every member that forwards to it fails before then.
        /// </summary>
        private ISpatialLayerLatencyWrapper m_wrapper;
        /// <summary>
        /// Holds the offset in milliseconds from StartTime; Time reads and writes it.
        /// </summary>
        private ISpatialValueNumber m_sv_PointTime;

        public TaskRegionSpatialShapeLayer(InitialBlockTypeLogTaskRegion taskRegion) {
            ModelUtil.NullCheck(taskRegion, "taskRegion");
            m_taskRegion = taskRegion;
        }

        public ILogTaskRegionSpatialShapeLayer Parent {
            get { return m_cascadeSource; }
        }

        public bool UsesNullLatency {
            // True only when Initialize was called with useNullLatency set.
            get { return (m_wrapper is SpatialLayerNullLatencyWrapper); }
        }

        public ISpatialLayerLatencyWrapper LatencyWrapper {
            get { return m_wrapper; }
        }

        public long PointTime {
            get { return m_wrapper.Time; }
            set { m_wrapper.Time = value; }
        }

        public System.DateTime StartTime {
            get { return m_taskRegion.LocalTimeStamp; }
            set { m_taskRegion.LocalTimeStamp = value; }
        }

        /// <summary>
        /// The task region stores local time, so UTC values are converted on each get and set.
        /// </summary>
        public System.DateTime UtcStartTime {
            get { return StartTime.ToUniversalTime(); }
            set { StartTime = value.ToLocalTime(); }
        }

        public ISpatialValueNumber SpatialValueTime {
            get { return m_sv_PointTime; }
        }

        public System.DateTime Time {
            get {
                if (m_sv_PointTime != null &&
                    m_sv_PointTime.Value != null) {

                    // Adds the offset as whole milliseconds and drops any fraction: a StartTime of
                    // 10:00:00 and a TargetValue of 1500.7 give 10:00:01.500.
                    return StartTime + new TimeSpan(0, 0, 0,
                        0, (int)m_sv_PointTime.Value.TargetValue);
                }
                // With no time value yet, the default DateTime is returned.
                return new DateTime();
            }
            set {
                // The first time assigned while StartTime is still default becomes the start time,
                // so that first point gets an offset of 0.
                if ((StartTime == new DateTime())) {
                    StartTime = value;
                }

                BaseNumber n_PointTime =
                    new BaseNumber(0.0, _defaultMillisecondUom);

                // Stores the difference as milliseconds: StartTime 10:00:00 and value 10:00:02
                // store 2000.
                n_PointTime.SetSource(
                    _defaultMillisecondUom,
                    (value - StartTime).TotalMilliseconds);

                // Needs Initialize to have run first, because m_sv_PointTime is created there.
                m_sv_PointTime.Value = n_PointTime;
                m_sv_PointTime.Value.TargetUnitOfMeasure = _defaultMillisecondUom;
            }
        }

        public System.DateTime UtcTime {
            get { return Time.ToUniversalTime(); }
            set { Time = value.ToLocalTime(); }
        }

        private INavigationReference ActiveNavRef {
            // Fetched from the task region on each access, so the navigation properties below
            // always read the region's current reference.
            get { return m_taskRegion.GetNavigationReference(); }
        }

        public ISpatialValueRepresentationNumber Latitude {
            get { return ActiveNavRef.Latitude; }
        }

        public ISpatialValueRepresentationNumber Longitude {
            get { return ActiveNavRef.Longitude; }
        }

        public ISpatialValueRepresentationNumber DeltaDistance {
            get { return ActiveNavRef.DeltaDistance; }
        }

        public ISpatialValueNumber DeltaTime {
            get { return ActiveNavRef.DeltaTime; }
        }

        public ISpatialValueRepresentationNumber Heading {
            get { return ActiveNavRef.Heading; }
        }

        public ISpatialValueRepresentationNumber Elevation {
            get { return ActiveNavRef.Elevation; }
        }

        public ISpatialValueRepresentationNumber GPSAccuracy {
            get { return ActiveNavRef.GPSAccuracy; }
        }

        public ISpatialValueRepresentationNumber GPSVerticalAccuracy {
            get { return ActiveNavRef.GPSVerticalAccuracy; }
        }

        public ISpatialValueDefinedType SignalType {
            get { return ActiveNavRef.SignalType; }
        }

        public IShape CurrentShape {
            get { return m_wrapper.CurrentShape; }
        }

        public SpatialLayerType SpatialLayerType {
            get { return m_wrapper.SpatialLayerType; }
        }

        public SpatialShapeLayerType ShapeLayerType {
            get { return m_wrapper.ShapeLayerType; }
        }

        public ISpatialExtent Extent {
            get { return m_wrapper.Extent; }
        }

        public UnitOfMeasure TargetUnitOfMeasure {
            get { return m_wrapper.TargetUnitOfMeasure; }
        }

        public long ShapeCount {
            get { return m_wrapper.ShapeCount; }
        }

        /// <summary>
        /// Call once before using the layer; later calls replace the wrapper and the time value.
        /// </summary>
        public void Initialize(
            TaskRegionSpatialShapeLayer cascadeSource,
            bool useNullLatency) {

            m_cascadeSource = cascadeSource;

            if (useNullLatency) {
                m_wrapper = new SpatialLayerNullLatencyWrapper(
                    _defaultUom, _defaultUom);
            }
            else {
                // Stays null when there is no cascade source, or when the source uses the
                // null-latency wrapper, because the as cast yields null.
                SpatialLayerLatencyWrapper cast = null;

                if (m_cascadeSource != null) {
                    cast = m_cascadeSource.LatencyWrapper
                        as SpatialLayerLatencyWrapper;
                }

                m_wrapper = new SpatialLayerLatencyWrapper(_defaultUom,
                    _defaultUom, cast);
            }
            // The wrapper needs the region's log interval, which is applied right after the
            // wrapper is chosen.
            m_wrapper.SetLogInterval(m_taskRegion.LogInterval);

            // Created after the wrapper so it is registered with it, and chained to the cascade
            // source's time value when there is one.
            this.m_sv_PointTime = AddSpatialValue(
                _defaultMillisecondUom, _defaultMillisecondUom,
                (this.m_cascadeSource == null ? null
                    : this.m_cascadeSource.SpatialValueTime));
        }

        /// <summary>
        /// Each Add method forwards to the wrapper; the cascade argument links the new value to the
        /// matching value in the parent layer.
        /// </summary>
        public ISpatialValueNumber AddSpatialValue(
            UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM,
            ISpatialValue spatialValueCascade) {

            return m_wrapper.AddSpatialValue(sourceUOM, targetUOM, spatialValueCascade);
        }

        /// <summary>
        /// Forwards to the wrapper's AddSpatialICValue with the same units and cascade value.
        /// </summary>
        public ISpatialValueNumber AddSpatialICValue(
            UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM,
            ISpatialValue spatialValueCascade) {

            return m_wrapper.AddSpatialICValue(sourceUOM, targetUOM, spatialValueCascade);
        }

        public ISpatialValueInt32 AddSpatialValueInt32(
            ISpatialValue spatialValueCascade) {

            return m_wrapper.AddSpatialValueInt32(spatialValueCascade);
        }

        public ISpatialValueBool AddSpatialValueBool(
            ISpatialValue spatialValueCascade) {

            return m_wrapper.AddSpatialValueBool(spatialValueCascade);
        }

        public ISpatialValueRepresentationNumber 
            AddSpatialValueRepresentationNumber(
            VariableRepresentation vr, UnitOfMeasure sourceUOM,
            UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade) {

            return m_wrapper.AddSpatialValueRepresentationNumber(
                vr, sourceUOM, targetUOM, spatialValueCascade);
        }
        
        public ISpatialValueDefinedType 
            AddSpatialValueDefinedType(DefinedRepresentation dr,
            ISpatialValue spatialValueCascade) {

            return m_wrapper.AddSpatialValueDefinedType(dr, spatialValueCascade);
        }

        /// <summary>
        /// Points and row completion go straight to the wrapper, which builds the shapes from them.
        /// </summary>
        public void AddXY(double x, double y) {
            m_wrapper.AddXY(x, y);
        }

        public void DataRowComplete() {
            m_wrapper.DataRowComplete();
        }

        /// <summary>
        /// The cascade link is needed only while values are being queued, so it is dropped once the
        /// wrapper finishes.
        /// </summary>
        public void CompleteQueuing() {
            m_wrapper.CompleteQueuing();
            m_cascadeSource = null;
        }

        public void ResetShapeCursor() {
            m_wrapper.ResetShapeCursor();
        }

        /// <summary>
        /// Walks the shapes in the wrapper; ResetShapeCursor restarts the walk.
        /// </summary>
        public bool MoveToNextShape() {
            return m_wrapper.MoveToNextShape();
        }

        public IShape NewShape() {
            return m_wrapper.NewShape();
        }

        /// <summary>
        /// Brackets changes made through the wrapper.
        /// </summary>
        public void BeginUpdate() {
            m_wrapper.BeginUpdate();
        }

        public void EndUpdate() {
            m_wrapper.EndUpdate();
        }

        /// <summary>
        /// Runs once before first use and resolves the default units by their keys in the unit
        /// system.
        /// </summary>
        static TaskRegionSpatialShapeLayer() {
            _defaultUom = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
            _defaultMillisecondUom = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        }

        internal StatusTransitionFilter CreateStatusTransitionFilter(ISpatialValue statusCascade) {
            return m_wrapper.CreateStatusTransitionFilter(statusCascade);
        }

        internal IHarvestDataFilter CreateHarvestDataFilter(
            ISpatialValue yieldRate, ISpatialValue yieldCascade, INumber wallThreshold) {

            // Passes the navigation DeltaDistance value from the task region along with the
            // caller's yield values and threshold.
            return m_wrapper.CreateHarvestDataFilter(
                yieldRate, yieldCascade, DeltaDistance, wallThreshold);
        }

        internal IHarvestDataFilter CreateMultiSectionHarvestDataFilter(
            ISpatialValue yieldCascade, ICollection<ISpatialSection> sectionCascade) {

            // Uses the same DeltaDistance value, together with the per-section cascade values.
            return m_wrapper.CreateMultiSectionHarvestDataFilter(
                yieldCascade, DeltaDistance, sectionCascade);
        }

        internal MultiSectionTransitionFilter CreateMultiSectionStatusTransitionFilter(
            ISpatialValue cascadeFilter, ICollection<ISpatialSection> cascadeCol) {

            return m_wrapper.CreateMultiSectionStatusTransitionFilter(
                cascadeFilter, cascadeCol);
        }
    }
}
