/*
 * Records a map flag: its number, feature type, start time and the points gathered into a spatial
 * layer whose geometry kind follows ShapeType. Setting ShapeType builds a new FlagSpatialLayer,
 * and AddPoint writes coordinates into that layer, as a point, line or polygon layer depending on
 * the type set. The nested FlagSpatialLayer wraps a default shape layer in degrees with a
 * geographic projection. It adds a per-shape time offset in milliseconds and an equipment width in
 * meters, and forwards every shape-layer call to the wrapped layer. ShapeType must be set, or
 * AddPoint called, before ShapeType can be read.
 */
using System;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.SpatialTools;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.SpatialUtilities;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
   /// <summary>
   /// Identifies a spot on the map.  
   /// </summary>
   public class Flag: HeirarchicalEntity
   {
      private int _flagNumber;
      private ShapeType _shapeType = ShapeType.Point;
      private int _setupFlagId;
      private FeatureType _featureType = FeatureType.Unk;
      /// <summary>
      /// Until StartTime is assigned, the time reads as midnight on January first of the year the
      /// flag was created, and StartTimeSpecified stays false.
      /// </summary>
      private DateTime _time = new DateTime(DateTime.Now.Year,1,1,0,0,0,0);
      private bool _timeSpecified;
      /// <summary>
      /// Starts true, so by default every point after the first in a line or polygon flag opens a
      /// new part of the current shape.
      /// </summary>
      private bool _newPart = true;
      /// <summary>
      /// Stays null until ShapeType is set; the ShapeType getter and AddPoint both rely on that
      /// null to tell whether a layer exists yet.
      /// </summary>
      private FlagSpatialLayer _spatialLayer;

      /// <summary>
      /// Identifier for the flag
      /// </summary>
      public int FlagNumber
      {
         get { return _flagNumber;}
         set { _flagNumber = value; }
      }

      /// <summary>
      /// Identifies a setup flag id
      /// </summary>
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
      /// Types of flags.
      /// </summary>
      public ShapeType ShapeType
      {
         get
         {
            // The field defaults to Point, but reading the property throws until a layer exists,
            // so a flag that never had ShapeType set or a point added cannot report its type.
            if(_spatialLayer == null)
            {
               throw new ApplicationException(Models.ShapeTypeNotSet);
            }
            return _shapeType;
         }
         set
         {
             _shapeType = value;
            // Each assignment builds a fresh, empty layer, so points already added are dropped.
            // Include and Exclude both map to polygon layers, Point to a point layer and Line to a
            // line layer.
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
                  throw new NotSupportedException();
            }
         }
      }

      /// <summary>
      /// Flag type.
      /// </summary>
      public FeatureType FeatureType
      {
         get { return _featureType; }
         set { _featureType = value; } 
      }

      /// <summary>
      /// The flag time.
      /// </summary>
      public DateTime StartTime
      {
         get { return _time; }
         set 
         {
            _timeSpecified = true;
            _time = value;
         }
      }

      /// <summary>
      /// Indicates if the start time is specified.
      /// </summary>
      public bool StartTimeSpecified
      {
         get { return _timeSpecified; }
      }

      /// <summary>
      /// Indicates if we need to create a new part for this spatial data. This only applies to flag types of line.
      /// </summary>
      public bool CreateNewPart
      {
         get { return _newPart; }
         set { _newPart = value; }
      }

      #region Object overrides

      /// <summary>
      /// Clones a Flag
      /// </summary>
      public object Clone(ProcSeason parent)
      {
         Flag flag = new Flag();
         flag.FlagNumber = FlagNumber;
         flag.FeatureType = this.FeatureType;
         // Setting ShapeType on the copy gives it its own new, empty layer, so the source's points
         // are not carried over; reading this.ShapeType throws when the source has no layer yet.
         flag.ShapeType = this.ShapeType;
         // The start time is copied only when the source's was specified.
         if (StartTimeSpecified)
            flag.StartTime = StartTime;
         flag.SetupFlagId = SetupFlagId;
         
         // The copy is registered with the given season before it is returned.
         parent.AddFlag(flag);
         return flag;
      }
      #endregion Object overrides 

      /// <summary>
      /// Adds a point to this cateogry of flag.
      /// </summary>
      public void AddPoint(double x, double y)
      {
         // A flag with no layer yet becomes a point flag on its first point.
         if(_spatialLayer == null)
         {
            ShapeType = ShapeType.Point;
         }

         // Point flags get one new shape per point; other types start a shape only when the layer
         // is empty and then keep adding to the current shape. Example: a Line flag with
         // CreateNewPart false puts three points into one part of one shape; with it true, the
         // second and third points each start a new part.
         bool createNewShape = ShapeType == ShapeType.Point || _spatialLayer.ShapeCount == 0;
         IShape shape = createNewShape ? _spatialLayer.NewShape(): _spatialLayer.CurrentShape;
         IPart part = createNewShape || CreateNewPart ? shape.NewPart() : shape.CurrentPart;

         // A new part on an existing shape is made current with MoveToNextPart, so later calls
         // with CreateNewPart false append to it; a brand new shape needs no move.
         if(!createNewShape && CreateNewPart)
         {
            shape.MoveToNextPart();
         }

         IPoint point = part.NewPoint();
         point.SetXY(x, y);
      }

    /// <summary>
    /// Wraps the default shape layer so that a flag's geometry carries two per-shape values, a time
    /// offset and a width, alongside its points.
    /// </summary>
    public class FlagSpatialLayer : ISpatialShapeLayer
      {
         private readonly ISpatialValueRepresentationNumber _svTime;
         private readonly DefShapeLayerBase _shapeLayer;
         private readonly ISpatialValueRepresentationNumber _svWidth;

         internal FlagSpatialLayer(SpatialShapeLayerType shapeType)
         {
            // Coordinates are held in degrees on both the source and the target side; line and
            // polygon flags share the same line layer class.
            UnitOfMeasure unitDegree = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
            switch (shapeType)
            {
               case SpatialShapeLayerType.Line:
               case SpatialShapeLayerType.Polygon:
                  _shapeLayer = new DefLineShapeLayer(unitDegree, unitDegree);
                  break;

               case SpatialShapeLayerType.Point:
                  _shapeLayer = new DefPointShapeLayer(unitDegree, unitDegree);
                  break;
               default:
                  throw new NotSupportedException(Models.InvalidFieldShapeType);
            }
            _shapeLayer.SourceProjection = new GeographicProjection();

            UnitOfMeasure unitMilliseconds = UnitSystemManager.Instance.UnitOfMeasures["ms"];
            VariableRepresentation vrDeltaTime = RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;
            // The time value uses the representation looked up by name and is stored in
            // milliseconds; the width below uses the equipment width representation in meters.
            _svTime = _shapeLayer.AddSpatialValueRepresentationNumber(vrDeltaTime, unitMilliseconds, unitMilliseconds);

            UnitOfMeasure unitMeter = UnitSystemManager.Instance.UnitOfMeasures["m"];
            _svWidth = _shapeLayer.AddSpatialValueRepresentationNumber(RepresentationInstanceList.vrEquipmentWidth, unitMeter, unitMeter);
         }

         /// <summary>
         /// The width of the implement while obtaining the flag.
         /// </summary>
         public VariableNumber Width
         {
            // An unset width reads as null rather than as a zero value.
            get { return _svWidth.IsValid() ? _svWidth.Value : null; }
            set
            {
               // A null or null-valued number clears the width instead of storing it, so Width
               // reads null afterwards.
               if(value == null || value.IsNull)
               {
                  SetWidthNull();
               }
               else
               {
                  _svWidth.Value = value;
               }
            }
         }

         /// <summary>
         /// Represents the spatial value for width.
         /// </summary>
         public ISpatialValueRepresentationNumber SpatialValueWidth
         {
            get { return _svWidth; }
         }

         /// <summary>
         /// Time difference value; zero milliseconds when not set.
         /// </summary>
         public VariableNumber DeltaTime
         {
            // When unset, a new zero-millisecond number is made on each read, so callers never get
            // null here, and changing the returned object does not set the stored time.
            get { return _svTime.IsValid() ? _svTime.Value : new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], 0); }
            set { _svTime.Value = value; }
         }

         /// <summary>
         /// Represents the spatial value for deltatime.
         /// </summary>
         public ISpatialValueRepresentationNumber SpatialValueDeltaTime
         {
            get { return _svTime; }
         }

         /// <summary>
         /// Returns 'true' if the shape layer has shapes.
         /// If not, then return 'false'.
         /// </summary>
         public bool HasShapes
         {
            get
            {
               // Resets and then advances the shape cursor, so reading this property moves the
               // layer's cursor onto the first shape as a side effect.
               _shapeLayer.ResetShapeCursor();
               return _shapeLayer.MoveToNextShape();
            }
         }

         /// <summary>
         /// Indicates if the Width value is not set.
         /// </summary>
         public bool IsWidthNull()
         {
            return !_svWidth.IsValid();
         }

         public void SetWidthNull()
         {
            _svWidth.SetInvalid();
         }

         /// <summary>
         /// Indicates if the DeltaTime value is not set.
         /// </summary>
         public bool IsDeltaTimeNull()
         {
            return !_svTime.IsValid();
         }

         public void SetDeltaTimeNull()
         {
            _svTime.SetInvalid();
         }

         #region ISpatialShapeLayer Members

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
            get { return _shapeLayer.CurrentShape; }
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
   }
}
