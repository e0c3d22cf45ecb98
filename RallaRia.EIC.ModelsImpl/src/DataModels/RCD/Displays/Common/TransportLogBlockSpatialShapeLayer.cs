namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using RallaRia.EIC.Models.RCD.ContractorDoc;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.SpatialTools;
    using RallaRia.EIC.SpatialTools.Dynamics;
    using RallaRia.GISGeneral.Interfaces;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;

    /// <summary>
    /// Shape layer used by Contractor Document TransportLogType.
    /// </summary>
    public class TransportLogBlockSpatialShapeLayer : ITransportLogBlockSpatialShapeLayer
    {
        private static readonly UnitOfMeasure _msUOM = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        private static readonly UnitOfMeasure _arcdegUOM = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
        /// <summary>
        /// Null until Initialize; every forwarding member depends on it.
        /// </summary>
        private ISpatialLayerLatencyWrapper latencyWrapper;
        private ISpatialValueNumber _time;
        /// <summary>
        /// Unlike the task region layer, the navigation reference is fixed at Initialize and not
        /// looked up again.
        /// </summary>
        private INavigationReference _activeNavRef;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransportLogBlockSpatialShapeLayer" /> class.
        /// </summary>
        public TransportLogBlockSpatialShapeLayer()
        {
        }

        /// <summary>
        /// Gets LatencyWrapper
        /// Allows access to the latency wrapper.
        /// </summary>
        public ISpatialLayerLatencyWrapper LatencyWrapper
        {
            get { return this.latencyWrapper; }
        }

        /// <summary>
        /// Gets Latitude
        /// Returns the latitude of the active navigation reference.
        /// </summary>
        public ISpatialValueRepresentationNumber Latitude
        {
            // Throws NullReferenceException if Initialize was not called or was given a null
            // reference.
            get { return this._activeNavRef.Latitude; }
        }

        /// <summary>
        /// Gets Longitude
        /// </summary>
        public ISpatialValueRepresentationNumber Longitude
        {
            get { return this._activeNavRef.Longitude; }
        }

        /// <summary>
        /// Gets DeltaDistance
        /// </summary>
        public ISpatialValueRepresentationNumber DeltaDistance
        {
            get { return this._activeNavRef.DeltaDistance; }
        }

        /// <summary>
        /// Gets DeltaTime
        /// </summary>
        public ISpatialValueNumber DeltaTime
        {
            get { return this._activeNavRef.DeltaTime; }
        }

        /// <summary>
        /// Gets CurrentShape
        /// The shape at the current position of the shape cursor.
        /// </summary>
        public IShape CurrentShape
        {
            get { return this.latencyWrapper.CurrentShape; }
        }

        /// <summary>
        /// Gets SpatialLayerType
        /// ISpatialLayer.SpatialLayerType, continuous.
        /// </summary>
        public SpatialLayerType SpatialLayerType
        {
            get { return this.latencyWrapper.SpatialLayerType; }
        }

        /// <summary>
        /// Gets ShapeLayerType
        /// ISpatialShapeLayer.SpatialShapeLayerType, Full.
        /// </summary>
        public SpatialShapeLayerType ShapeLayerType
        {
            get { return this.latencyWrapper.ShapeLayerType; }
        }

        /// <summary>
        /// Gets ShapeCount
        /// Gets the count of shapes in the layer.  Only valid when in-memory.
        /// Always validate return value, in memory layers return the number
        /// of shapes in the layer, while compress layers return 1, disk
        /// layers return UInt32.MaxValue.
        /// </summary>
        public long ShapeCount
        {
            get { return this.latencyWrapper.ShapeCount; }
        }

        /// <summary>
        /// Gets Extent
        /// ISpatialLayer.Extent
        /// </summary>
        public ISpatialExtent Extent
        {
            get { return this.latencyWrapper.Extent; }
        }

        /// <summary>
        /// Gets TargetUnitOfMeasure
        /// ISpatialLayer.TargetUnitOfMeasure.
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return this.latencyWrapper.TargetUnitOfMeasure; }
        }

        /// <summary>
        /// Gets SpatialValueTime
        /// Provides Time as an ISpatialValue.
        /// </summary>
        public ISpatialValueNumber SpatialValueTime
        {
            get { return this._time; }
        }

        /// <summary>
        /// Initializes this class to prepare it for use.
        /// </summary>
        /// <param name="activeNavRef">The nav reference used to get navigation data from.</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "We don't want to split this up into multiple make believe functions.")]
        public void Initialize(INavigationReference activeNavRef)
        {
            this._activeNavRef = activeNavRef;
            // Transport logs always use null latency and never cascade, so values are not delayed
            // relative to position.
            this.latencyWrapper = new SpatialLayerNullLatencyWrapper(_arcdegUOM, _arcdegUOM);
            // Time is added first with millisecond units so it holds the first slot in the value
            // list, matching the task region layer.
            this._time = this.AddSpatialValue(_msUOM, _msUOM, null);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValue
        /// </summary>
        /// <param name="sourceUOM">The source uom.</param>
        /// <param name="targetUOM">The target uom.</param>
        /// <param name="spatialValueCascade">The spatial value cascade.</param>
        /// <returns>The ISpatialValueNumber that was added.</returns>
        public ISpatialValueNumber AddSpatialValue(UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade)
        {
            return this.latencyWrapper.AddSpatialValue(sourceUOM, targetUOM, spatialValueCascade);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValueRepresentationNumber
        /// </summary>
        /// <param name="vr">The variable representation that describes the data.</param>
        /// <param name="sourceUOM">[Source unit of measure if number is configurable.]</param>
        /// <param name="targetUOM">[Target unit of measure if number is configurable.]</param>
        /// <param name="spatialValueCascade">The spatial value to cascade.</param>
        /// <returns>Returns report spatial value that was added to the latency wrapper for synchronized access for dynamics.</returns>
        public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation vr, UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade)
        {
            return this.latencyWrapper.AddSpatialValueRepresentationNumber(vr, sourceUOM, targetUOM, spatialValueCascade);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddSpatialValueDefinedType
        /// </summary>
        /// <param name="dr">The DefinedRepresentation that defines the element list in the ReportField.</param>
        /// <param name="spatialValueCascade">An ISpatialValue to cascade off.</param>
        /// <returns>Returns ISpatialValueDefinedType.</returns>
        public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation dr, ISpatialValue spatialValueCascade)
        {
            return this.latencyWrapper.AddSpatialValueDefinedType(dr, spatialValueCascade);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.AddXY
        /// </summary>
        /// <param name="x">Horizontal position.</param>
        /// <param name="y">Vertical position.</param>
        public void AddXY(double x, double y)
        {
            this.latencyWrapper.AddXY(x, y);
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.DataRowComplete
        /// </summary>
        public void DataRowComplete()
        {
            this.latencyWrapper.DataRowComplete();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.CompleteQueuing
        /// </summary>
        public void CompleteQueuing()
        {
            // No parent is held here, so completing only finishes the wrapper's queue.
            this.latencyWrapper.CompleteQueuing();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.ResetShapeCursor
        /// </summary>
        public void ResetShapeCursor()
        {
            this.latencyWrapper.ResetShapeCursor();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.MoveToNextShape
        /// </summary>
        /// <returns>Returns whether the move to the next shape was successful.</returns>
        public bool MoveToNextShape()
        {
            return this.latencyWrapper.MoveToNextShape();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.NewShape
        /// </summary>
        /// <returns>Returns a new shape.</returns>
        public IShape NewShape()
        {
            return this.latencyWrapper.NewShape();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.BeginUpdate
        /// </summary>
        public void BeginUpdate()
        {
            this.latencyWrapper.BeginUpdate();
        }

        /// <summary>
        /// ISpatialLayerLatencyWrapper.EndUpdate
        /// </summary>
        public void EndUpdate()
        {
            this.latencyWrapper.EndUpdate();
        }
    }
}
