/*
 * Holds one serializable field feature: its descriptive values (shape type, feature type, source,
 * start time and mapping processor serial number) plus a nested spatial layer with the polygon
 * points and a millisecond delta-time value. The layer does not exist until ShapeType is set,
 * either directly or by the first AddPoint, which falls back to Include. Setting ShapeType builds
 * a fresh layer holding one empty shape with one part, and AddPoint appends longitude/latitude
 * points to it. Clone copies the descriptive values into a new instance and registers it under a
 * given ProcSeason.
 */
using System;
using RallaRia.EIC.SpatialTools;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.SpatialUtilities;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Container for serializing FieldFeature based entities, such as
    /// product coverage, boundaries or exclusions.
    /// </summary>
    [Serializable()]
    public class FieldFeatures : HeirarchicalEntity
    {
        ShapeType _shapeType;
        Source _source;
        DateTime _time;
        /// <summary>
        /// Set to true by the StartTime setter, so an unset default DateTime can be told apart from
        /// a recorded one; it can also be set directly.
        /// </summary>
        bool _timeSpecified;
        long _mappingProcessorSerialNumber;

        /// <summary>
        /// Spatial shape layer container, encapsulates what is
        /// needed to do polygon operations.
        /// </summary>
        public class FieldFeaturesSpatialLayer : ISpatialShapeLayer
        {
            /// <summary>
            /// Source and target units are both arc degrees under a geographic projection, so
            /// points are longitude/latitude. The "arcdeg", "ms" and "vrDeltaTime" lookups must
            /// exist in the unit and representation managers.
            /// </summary>
            internal FieldFeaturesSpatialLayer()
            {
                UnitOfMeasure arcDeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
                _shapeLayer = new DefPolygonShapeLayer(arcDeg, arcDeg);
                _shapeLayer.SourceProjection = new GeographicProjection();

                UnitOfMeasure ms = UnitSystemManager.Instance.UnitOfMeasures["ms"];

                VariableRepresentation deltaTimeRep = RepresentationManager.Instance.Representations["vrDeltaTime"] as
                    VariableRepresentation;

                // The layer carries this numeric spatial value in milliseconds, with the same unit
                // for source and target.
                _svTime = _shapeLayer.AddSpatialValueRepresentationNumber(
                    deltaTimeRep, ms, ms);

            }

            public VariableNumber DeltaTime
            {
                get
                {
                    // An invalid value reads as zero milliseconds rather than null, so callers
                    // that must tell "unset" from zero use IsDeltaTimeNull.
                    return _svTime.IsValid() ? _svTime.Value : new
                        VariableNumber("vrDeltaTime",
                        UnitSystemManager.Instance.UnitOfMeasures["ms"], 0);
                }
                set
                {
                    _svTime.Value = value;
                }
            }

            public ISpatialValueRepresentationNumber SpatialValueDeltaTime
            {
                get
                {
                    return _svTime;
                }
            }

            public bool HasShapes
            {
                get
                {
                    // This getter moves the shared cursor: afterwards it sits on the first shape
                    // if there is one, so any iteration in progress is restarted.
                    _shapeLayer.ResetShapeCursor();
                    return _shapeLayer.MoveToNextShape();
                }
            }

            public bool IsDeltaTimeNull()
            {
                return !_svTime.IsValid();
            }

            public void SetDeltaTimeNull()
            {
                _svTime.SetInvalid();
            }

            DefShapeLayerBase _shapeLayer;

            ISpatialValueRepresentationNumber _svTime;

            #region ISpatialShapeLayer Members
            /// <summary>
            /// These members pass straight through to the wrapped layer; the casts reach members
            /// through the named interface.
            /// </summary>
            public long ShapeCount
            {
                get
                {
                    return _shapeLayer.ShapeCount;
                }
            }

            public SpatialShapeLayerType ShapeLayerType
            {
                get
                {
                    return ((ISpatialShapeLayer)_shapeLayer).ShapeLayerType;
                }
            }

            public bool MoveToNextShape()
            {
                return _shapeLayer.MoveToNextShape();
            }

            public IShape CurrentShape
            {
                get
                {
                    return ((IShapeIterator)_shapeLayer).CurrentShape;
                }
            }

            public IShape NewShape()
            {
                return _shapeLayer.NewShape();
            }

            public void ResetShapeCursor()
            {
                _shapeLayer.ResetShapeCursor();
            }
            #endregion

            #region ISpatialLayer Members
            public SpatialLayerType SpatialLayerType
            {
                get
                {
                    return ((ISpatialLayer)_shapeLayer).SpatialLayerType;
                }
            }

            public ISpatialExtent Extent
            {
                get
                {
                    return _shapeLayer.Extent;
                }
            }

            public UnitOfMeasure TargetUnitOfMeasure
            {
                get
                {
                    return _shapeLayer.TargetUnitOfMeasure;
                }
            }

            public void BeginUpdate()
            {
                _shapeLayer.BeginUpdate();
            }

            public void EndUpdate()
            {
                _shapeLayer.EndUpdate();
            }
            #endregion
        }

        /// <summary>
        /// Stays Unk until a caller assigns a feature type.
        /// </summary>
        FeatureType _featureType = FeatureType.Unk;

        /// <summary>
        /// Used internally to store the spatial information.
        /// </summary>
        FieldFeaturesSpatialLayer _spatialLayer;

        /// <summary>
        /// Gets the shape layer.
        /// </summary>
        /// <value>The shape layer.</value>
        public FieldFeaturesSpatialLayer SpatialLayer
        {
            get { return _spatialLayer; }
        }

        /// <summary>
        /// Sets the initial shape type, this controls the
        /// operations performed on the provided spatial data.
        /// </summary>
        public ShapeType ShapeType
        {
            get
            {
                // The layer exists only after ShapeType has been assigned, so reading it first
                // throws even though _shapeType holds a default.
                if (_spatialLayer == null)
                {
                    throw new ApplicationException(Models.ShapeTypeNotSet);
                }

                return _shapeType;
            }
            set
            {
                _shapeType = value;
                if (value != ShapeType.Include &&
                    value != ShapeType.Exclude)
                {
                    // Not actually supported by spatialtools yet.
                    throw new NotSupportedException();
                }

                // Each assignment replaces the layer, dropping any points added before.
                _spatialLayer = new FieldFeaturesSpatialLayer();

                // Creates the shape and its first part, which AddPoint then writes into.
                IShape s = _spatialLayer.NewShape();
                s.NewPart();
            }
        }

        /// <summary>
        /// Flags the type of feature used when rendering the shape.
        /// </summary>
        public FeatureType FeatureType
        {
            get
            {
                return _featureType;
            }
            set
            {
                _featureType = value;
            }
        }

        /// <summary>
        /// Indicates how the points were created.
        /// </summary>
        public Source Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }

        /// <summary>
        /// Sets the date/time this FieldFeatures recorded it's information
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
                _timeSpecified = true;
            }
        }

        public bool StartTimeSpecified
        {
            get { return _timeSpecified; }
            set { this._timeSpecified = value; }
        }

        /// <summary>
        /// Sets the mapping processor serial number. Each
        /// mapping system should uniquely identify themselves.
        /// </summary>
        public long MappingProcessorSerialNumber
        {
            get
            {
                return _mappingProcessorSerialNumber;
            }
            set
            {
                _mappingProcessorSerialNumber = value;
            }
        }

        /// <summary>
        /// Copies the descriptive values only. The ShapeType assignment gives the copy a new, empty
        /// layer, so points and delta time are not carried over. The StartTime assignment marks the
        /// copy's start time as specified even when the source's was not. The source must already
        /// have a layer, since the ShapeType getter throws otherwise. Adding the copy to parent
        /// also sets its Parent.
        /// </summary>
        public object Clone(ProcSeason parent)
        {
            FieldFeatures ff = new FieldFeatures();
            ff.FeatureType = FeatureType;
            ff.MappingProcessorSerialNumber = MappingProcessorSerialNumber;
            ff.ShapeType = ShapeType;
            ff.Source = Source;
            ff.StartTime = StartTime;

            parent.AddFieldFeature(ff);
            return ff;
        }

        /// <summary>
        /// Adds a vertex to the end of the shape. If the shape hasn't begun
        /// at this point, it will start a new shape of ShapeType Include.
        /// </summary>
        /// <param name="x">Longitude</param>
        /// <param name="y">Latitude</param>
        public void AddPoint(double x, double y)
        {
            // The first point on a fresh instance starts an Include shape.
            if (_spatialLayer == null) {
                ShapeType = ShapeType.Include;
            }

            // The point is appended to the current part of the current shape, normally the ones
            // made by the ShapeType setter.
            IShape s = _spatialLayer.CurrentShape;
            IPart p = s.CurrentPart;
            IPoint point = p.NewPoint();
            point.SetXY(x, y);
        }
    }
}
