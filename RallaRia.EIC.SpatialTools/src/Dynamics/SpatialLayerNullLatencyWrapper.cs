using System;
using System.Collections.Generic;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// Latency wrapper without latency: each row goes straight into the point layer at the time it
    /// is recorded. AddXY creates the shape, and the values set after it are stored on that shape;
    /// nothing is queued or time shifted, and no cascade is made. The spatial values handed out
    /// are the point layer's own.
    /// </summary>
    public class SpatialLayerNullLatencyWrapper : ISpatialLayerLatencyWrapper
    {
        private DefPointShapeLayer _defPointShapeLayer;
        private long _time;
        private bool _isXYSet;
        private bool _isUpdating;

        /// <summary>
        /// Constructor
        /// </summary>
        public SpatialLayerNullLatencyWrapper(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
        {
            _defPointShapeLayer = new DefPointShapeLayer(uomSource, uomTarget);
            BeginUpdate();
            _isUpdating = true;
        }

        #region Rows

        /// <summary>
        /// Creates the shape of the new row at x, y. The values of the row are set after this call.
        /// </summary>
        public void AddXY(double x, double y)
        {
            if (_isXYSet)
                throw new ApplicationException(SpatialTools.ExtraAddXY);
            IPoint pt = (IPoint)_defPointShapeLayer.NewShape();
            pt.SetXY(x, y);
            _isXYSet = true;
        }

        /// <summary>
        /// Closes the row; AddXY must have been called for it.
        /// </summary>
        public void DataRowComplete()
        {
            if (!_isXYSet)
                throw new ApplicationException(SpatialTools.AddXYBeforeComplete);
            _isXYSet = false;
        }

        /// <summary>
        /// Nothing is queued; this ends the update of the point layer.
        /// </summary>
        public void CompleteQueuing()
        {
            if (_isUpdating)
            {
                _isUpdating = false;
                EndUpdate();
            }
        }

        public Int64 Time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// No shift without latency.
        /// </summary>
        public void SetForwardShift()
        {
        }

        /// <summary>
        /// The log interval only paces the queue, which this wrapper does not have.
        /// </summary>
        public void SetLogInterval(INumber logInterval)
        {
        }

        #endregion

        #region Filters

        /// <summary>
        /// The filters run on the queue's data values, which this wrapper does not have: the filter
        /// is handed back for its settings and is attached to no data.
        /// </summary>
        public StatusTransitionFilter CreateStatusTransitionFilter(ISpatialValue spatialValueStatus)
        {
            return new StatusTransitionFilter();
        }

        public MultiSectionTransitionFilter CreateMultiSectionStatusTransitionFilter(ISpatialValue spatialValueStatus, ICollection<ISpatialSection> sections)
        {
            return new MultiSectionTransitionFilter();
        }

        /// <summary>
        /// Like the latency wrapper for values it does not queue: no filter (null).
        /// </summary>
        public ComputePerAreaFilter CreatePerAreaFilter(ISpatialValue spatialValuePerSecond, ISpatialValue spatialValueDistance)
        {
            return null;
        }

        public IHarvestDataFilter CreateHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svStatus, ISpatialValue svDistance, INumber width)
        {
            return null;
        }

        public IHarvestDataFilter CreateMultiSectionHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svDistance, ICollection<ISpatialSection> sections)
        {
            return null;
        }

        #endregion

        #region Spatial values (the cascade argument is not used)

        public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialValueDefinedType(representation);
        }

        public ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialICValueDefinedType(representation);
        }

        public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation representation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialValueRepresentationNumber(representation, uomSource, uomTarget);
        }

        public ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(VariableRepresentation representation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialICValueRepresentationNumber(representation, uomSource, uomTarget);
        }

        public ISpatialValueNumber AddSpatialValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialValue(uomSource, uomTarget);
        }

        public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialICValue(uomSource, uomTarget);
        }

        public ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialValueInt32();
        }

        public ISpatialValueInt32 AddSpatialICValueInt32(ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialICValueInt32();
        }

        public ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialValueBool();
        }

        public ISpatialValueDouble AddSpatialValueDouble(ISpatialValue spatialValueCascade)
        {
            return _defPointShapeLayer.AddSpatialValueDouble();
        }

        #endregion

        #region ISpatialShapeLayer

        public long ShapeCount
        {
            get { return _defPointShapeLayer.ShapeCount; }
        }

        public SpatialShapeLayerType ShapeLayerType
        {
            get { return _defPointShapeLayer.ShapeLayerType; }
        }

        public void ResetShapeCursor()
        {
            _defPointShapeLayer.ResetShapeCursor();
        }

        public bool MoveToNextShape()
        {
            return _defPointShapeLayer.MoveToNextShape();
        }

        public IShape CurrentShape
        {
            get { return _defPointShapeLayer.CurrentShape; }
        }

        public IShape NewShape()
        {
            return _defPointShapeLayer.NewShape();
        }

        public SpatialLayerType SpatialLayerType
        {
            get { return _defPointShapeLayer.SpatialLayerType; }
        }

        public ISpatialExtent Extent
        {
            get { return _defPointShapeLayer.Extent; }
        }

        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return _defPointShapeLayer.TargetUnitOfMeasure; }
        }

        public void BeginUpdate()
        {
            _defPointShapeLayer.BeginUpdate();
        }

        public void EndUpdate()
        {
            _defPointShapeLayer.EndUpdate();
        }

        #endregion
    }
}
