/*
 * Models a numbered flag with a feature type, a start time and a setup ID, and keeps its geometry
 * in a nested FlagSpatialLayer. Setting ShapeType is what creates that layer: Include and Exclude
 * get polygon layers, while Point and Line get matching layers. Each assignment replaces any
 * earlier layer along with its shapes. AddPoint picks a point layer when none exists yet, then
 * either starts a new shape or extends the current one. The nested layer wraps a shape layer
 * measured in arc degrees with a geographic source projection and a single millisecond delta-time
 * value, and it forwards the interface calls to that inner layer.
 */
namespace RallaRia.EquipmentInterface.GSxImportModel
{
	using System;
	using UnitSystem;
	using RepresentationSystem;
	using GISGeneral.Interfaces;
	using SpatialII.DefaultImplementation;
	using SpatialUtilities;
    using Exceptions;


    // ==================================================================================================
    public class Flag : HeirarchicalEntity
    {
        #region Flag_Private_Members
        private int _flagNumber;
        private int _setupFlagId;
        private bool _timeSpecified;
        /// <summary>
        /// This starting value is not what the getter sees first: ShapeType's getter reports an
        /// error through ExceptionManager until the setter has built a layer.
        /// </summary>
        private ShapeType _shapeType = ShapeType.Point;
        private FeatureType _featureType = FeatureType.Unk;
        /// <summary>
        /// Defaults to midnight on January 1 of the year the flag is constructed;
        /// StartTimeSpecified stays false until StartTime is assigned.
        /// </summary>
        private DateTime _time = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
        private FlagSpatialLayer _spatialLayer;

        // ==================================================================================================
        public class FlagSpatialLayer : ISpatialShapeLayer
        {
            private ISpatialValueRepresentationNumber _svTime;
            private DefShapeLayerBase _shapeLayer;

            /// <summary>
            /// The unit "arcdeg" is used for both axes of the inner layer. The delta-time value is
            /// created once per layer from the "vrDeltaTime" representation, with "ms" as both
            /// source and target unit. Any layer type other than Line, Polygon or Point is reported
            /// as not supported.
            /// </summary>
            internal FlagSpatialLayer(SpatialShapeLayerType shapeType)
            {
                UnitOfMeasure arcdeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

                switch (shapeType)
                {
                    case SpatialShapeLayerType.Line:
                        _shapeLayer = new DefLineShapeLayer(arcdeg, arcdeg);
                        break;
                    case SpatialShapeLayerType.Polygon:
                        _shapeLayer = new DefPolygonShapeLayer(arcdeg, arcdeg);
                        break;
                    case SpatialShapeLayerType.Point:
                        _shapeLayer = new DefPointShapeLayer(arcdeg, arcdeg);
                        break;
                    default:
                        ExceptionManager.Throw(new NotSupportedException(Strings.InvalidFieldShapeType));
                        break;
                }

                // Set the ICoordinateSystem for Recording
                _shapeLayer.SourceProjection = new GeographicProjection();

                UnitOfMeasure miliseconds = UnitSystemManager.Instance.UnitOfMeasures["ms"];
                VariableRepresentation deltaTimeRep = RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;
                _svTime = _shapeLayer.AddSpatialValueRepresentationNumber(deltaTimeRep, miliseconds, miliseconds);

            }

            /// <summary>
            /// When the stored value is invalid, the getter returns a fresh 0 ms number instead of
            /// null. A reader cannot tell an unset time from a real zero this way, so use
            /// IsDeltaTimeNull for that.
            /// </summary>
            public VariableNumber DeltaTime
            {
                get
                {
                    if (_svTime.IsValid())
                        return _svTime.Value;
                    else
                        return new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], 0);
                }
                set
                {
                    _svTime.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueDeltaTime
            {
                get { return _svTime; }
            }

            /// <summary>
            /// This resets the cursor and steps onto the first shape. As a side effect, any
            /// iteration in progress restarts and the cursor is left on the first shape whenever
            /// one exists.
            /// </summary>
            public bool HasShapes
            {
                get
                {
                    _shapeLayer.ResetShapeCursor();
                    return _shapeLayer.MoveToNextShape();
                }
            }

            #region ISpatialValue implementation
            public bool IsDeltaTimeNull()
            {
                // Return True iff the Spatial Value is invalid.
                return !_svTime.IsValid();
            }

            public void SetDeltaTimeNull()
            {
                // Make the spatial value invalid
                _svTime.SetInvalid();
            }
            #endregion
            #region ISpatialShapeLayer implementation
            public long ShapeCount
            {
                get { return _shapeLayer.ShapeCount; }
            }
            public SpatialShapeLayerType ShapeLayerType
            {
                get { return ((ISpatialShapeLayer)_shapeLayer).ShapeLayerType; }
            }
            public bool MoveToNextShape()
            {
                return _shapeLayer.MoveToNextShape();
            }
            public IShape CurrentShape
            {
                get { return ((ISpatialShapeLayer)_shapeLayer).CurrentShape; }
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
            #region ISpatialLayer implementation
            public SpatialLayerType SpatialLayerType
            {
                get { return ((ISpatialShapeLayer)_shapeLayer).SpatialLayerType; }
            }
            public ISpatialExtent Extent
            {
                get { return _shapeLayer.Extent; }
            }
            public UnitOfMeasure TargetUnitOfMeasure
            {
                get { return _shapeLayer.TargetUnitOfMeasure; }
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


        #endregion
        #region Flag_Properties
        public int FlagNumber
        {
            get { return _flagNumber; }
            set { _flagNumber = value; }
        }

        public int SetupFlagId
        {
            get { return _setupFlagId; }
            set { _setupFlagId = value; }
        }

        public FlagSpatialLayer SpatialLayer
        {
            get { return _spatialLayer; }
        }

        /// <summary>
        /// Every assignment builds a new FlagSpatialLayer, even when the value is unchanged, so all
        /// existing shapes and delta time are dropped. Include and Exclude both produce polygon
        /// layers and differ only in the stored _shapeType.
        /// </summary>
        public ShapeType ShapeType
        {
            get
            {
                if (_spatialLayer == null)
                {
                    ExceptionManager.Throw(new ApplicationException(Strings.ShapeTypeNotSet));
                }
                return _shapeType;
            }
            set
            {
                _shapeType = value;
                switch (_shapeType)
                {
                    case ShapeType.Include:
                        _spatialLayer = new FlagSpatialLayer(SpatialShapeLayerType.Polygon);
                        break;
                    case ShapeType.Exclude:
                        _spatialLayer = new FlagSpatialLayer(SpatialShapeLayerType.Polygon);
                        break;
                    case ShapeType.Point:
                        _spatialLayer = new FlagSpatialLayer(SpatialShapeLayerType.Point);
                        break;
                    case ShapeType.Line:
                        _spatialLayer = new FlagSpatialLayer(SpatialShapeLayerType.Line);
                        break;
                    default:
                        ExceptionManager.Throw(new NotImplementedException());
                        break;
                }
            }
        }

        public FeatureType FeatureType
        {
            get { return _featureType; }
            set { _featureType = value; }
        }

        public DateTime StartTime
        {
            get { return _time; }
            set { _time = value; _timeSpecified = true; }
        }

        public bool StartTimeSpecified
        {
            get { return _timeSpecified; }
        }
        #endregion
        #region Flag_Public_ISH_Methods

        /// <summary>
        /// The copy gets its number, feature type, shape type, start time and setup id but no
        /// shapes. The start time is copied only when the source's was specified.
        /// The copy is added to parent before being returned.
        /// </summary>
        public object Clone(ProcSeason parent)
        {
            Flag flag = new Flag();
            flag.FlagNumber = FlagNumber;
            flag.FeatureType = FeatureType;
            // Going through the setter gives the copy its own empty layer. Reading the source's
            // ShapeType requires the source to have a layer already, either from ShapeType or from
            // AddPoint.
            flag.ShapeType = ShapeType;
            if (StartTimeSpecified)
                flag.StartTime = StartTime;
            flag.SetupFlagId = SetupFlagId;
            // A null parent fails here with a NullReferenceException after the copy has been
            // built.
            parent.AddFlag(flag);
            return flag;
        }
        #endregion
        #region Flag Public Methods

        /// <summary>
        /// With Point, every call creates a new shape with one part holding one point. With Line,
        /// Include or Exclude, only the first call (ShapeCount 0) creates a shape and part; later
        /// calls append to the current shape's current part. For example, three calls on a Line
        /// flag give one shape, one part and three points.
        /// </summary>
        public void AddPoint(double x,double y)
        {
            // assume point type, if we haven't specified type
            if (_spatialLayer == null)
                ShapeType = ShapeType.Point;


            bool newShape = ShapeType == ShapeType.Point || _spatialLayer.ShapeCount == 0;
            IShape shape = (newShape) ? _spatialLayer.NewShape() : _spatialLayer.CurrentShape;
            IPart part = (newShape) ? shape.NewPart() : shape.CurrentPart;
            IPoint pt = part.NewPoint();
            pt.SetXY(x, y);
        }

        #endregion
    }
}
