using System;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.GISGeneral;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.GISGeneral.DefaultImplementation;
using RallaRia.EquipmentInterface.SpatialLibrary;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// A field feature instance, which represents an "include" feature 
	/// or an "exclude"  feature in a field.
	/// </summary>
	[Serializable]
	public class FieldFeatures : HeirarchicalEntity
	{
		private ShapeType _shapeType;
		/// <summary>
		/// Indicates what kind of field feature this instance is
		/// </summary>
		public ShapeType ShapeType
		{
			get
			{
				// The check tests the layer, not the shape type: the layer only exists after the
				// setter or AddPoint has run, so reading ShapeType on a new instance throws.
				if (_spatialLayer == null)
				{
					ExceptionManager.Throw(new ApplicationException(Strings.ShapeTypeNotSet));
				}
				return _shapeType;
			}
			set
			{
				// The value is stored before validation, so an unsupported value stays in
				// _shapeType even though the call throws.
				_shapeType = value;
				if (_shapeType != ShapeType.Include && _shapeType != ShapeType.Exclude)
				{
					ExceptionManager.Throw( new NotImplementedException() );
				}

				// Every assignment replaces the layer with a fresh one holding one empty shape and
				// one empty part, so any points already added are discarded.
				_spatialLayer = new FieldFeaturesSpatialLayer();
				IShape shape = _spatialLayer.NewShape();
                shape.NewPart();
			}
		}


		/// <summary>
		/// Defaults to Unk until it is assigned.
		/// </summary>
		private FeatureType _featureType = FeatureType.Unk;
		/// <summary>
		/// Indicates the type of field feature this instance represents
		/// </summary>
		public FeatureType FeatureType
		{
			get { return _featureType; }
			set { _featureType = value; }
		}

		private Source _source;
		/// <summary>
		/// Indicates where this field feature originated from (to be more specific,
		/// what was this field feature created from).
		/// </summary>
		public Source Source
		{
			get { return _source; }
			set { _source = value; }
		}

		private DateTime _time;
		private bool _timeSpecified;
		/// <summary>
		/// The date time of field feature creation (not field feature recording).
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
				// Once set, this flag can only be cleared through StartTimeSpecified.
				_timeSpecified = true;
			}
		}

		/// <summary>
		/// True if StartTime has been set, otherwise false
		/// </summary>
		public bool StartTimeSpecified
		{
			get { return _timeSpecified; }
			set { _timeSpecified = value; }
		}

		private long _mappingProcessorSerialNumber;

		/// <summary>
		/// Gets and sets the serial number of the mapping processor that created this field feature.
		/// </summary>
		public long MappingProcessorSerialNumber
		{
			get { return _mappingProcessorSerialNumber; }
			set { _mappingProcessorSerialNumber = value; }
		}

		/// <summary>
		/// Gets the spatial layer containing the data for this instance
		/// </summary>
		public FieldFeaturesSpatialLayer SpatialLayer
		{
			get { return _spatialLayer; }
		}

		private FieldFeaturesSpatialLayer _spatialLayer;

		/// <summary>
		/// Clones this instance returning a copy of it as its return value.
		/// That is, a new instance of FieldFeatures is created with the same feature type,
		/// mapping processor serial number, shape type, source and start time as this instance,
		/// and is added to the process season passed as parameter. The spatial data is not
		/// copied; the clone gets a new, empty spatial layer.
		/// </summary>
		/// <param name="parent">The process season that will contain the newly created instance</param>
		/// <returns>A clone of this instance</returns>
		public object Clone( ProcSeason parent)
		{
			// The ShapeType assignment builds a new empty layer, so no geometry or delta time
			// carries over. Reading this.ShapeType throws if this instance has no layer yet.
			FieldFeatures ff = new FieldFeatures();
			ff.FeatureType = this.FeatureType;
			ff.MappingProcessorSerialNumber = this.MappingProcessorSerialNumber;
			ff.ShapeType = this.ShapeType;
			ff.Source = this.Source;
			// The flag is always copied as true, even when the source never had StartTime set.
			ff.StartTime = this.StartTime;
			// The clone is added and parented without checking for duplicates, because
			// AddFieldFeature does not check.
			parent.AddFieldFeature(ff);
			return ff;
		}

		/// <summary>
		/// A wrapper around a spatial shape layer that provides some extra functionality, such as
		/// always creating a spatial value of type DeltaTime. Currently always creates a polygon
		/// shape layer containing only one shape with only one part.
		/// </summary>
		public class FieldFeaturesSpatialLayer : ISpatialShapeLayer, ISpatialLayer, IShapeIterator
		{
			/// <summary>
			/// Wraps a single polygon layer and forwards most members to it.
			/// </summary>
			private RallaRia.SpatialII.DefaultImplementation.DefShapeLayerBase _shapeLayer;

			private ISpatialValueRepresentationNumber _svTime;

			internal FieldFeaturesSpatialLayer()
			{
				// Coordinates are geographic, in degrees for both axes. The keys "arcdeg", "ms"
				// and "vrDeltaTime" must exist in the registries or the lookups fail.
				UnitOfMeasure uomDegree = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

				_shapeLayer = new DefPolygonShapeLayer( uomDegree, uomDegree );
				_shapeLayer.SourceProjection = new RallaRia.SpatialUtilities.GeographicProjection();

				UnitOfMeasure uomMs = UnitSystemManager.Instance.UnitOfMeasures["ms"];

				// If the entry is not a VariableRepresentation, the cast gives null, and that null
				// is passed into the layer.
				VariableRepresentation vr = RepresentationSystem.RepresentationManager.Instance.Representations["vrDeltaTime"] as RallaRia.RepresentationSystem.VariableRepresentation;

				_svTime = _shapeLayer.AddSpatialValueRepresentationNumber(vr, uomMs, uomMs);
			}

			/// <summary>
			/// Gets and sets the delta time data for this spatial layer. When no delta time
			/// is set, a value of zero milliseconds is returned.
			/// </summary>
			public VariableNumber DeltaTime
			{
				get 
				{
					// Example: when the value is invalid, the getter returns a fresh 0 ms value
					// instead of null; use IsDeltaTimeNull to tell the two apart.
					if ( _svTime.IsValid())
					{
						return _svTime.Value;
					}
					return new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], 0);
				}
				set
				{
					_svTime.Value = value;
				}
			}

			/// <summary>
			/// Gets the SpatialValueRepresentationNumber of the spatial layer
			/// </summary>
			public ISpatialValueRepresentationNumber SpatialValueDeltaTime
			{
				get { return _svTime; }
			}

			#region ISpatialShapeLayer Members

			/// <summary>
			/// Indicates whether or not there are any shapes in this spatial layer
			/// </summary>
			public bool HasShapes
			{
				get 
				{
					// This resets the shared cursor and moves it to the first shape, so reading
					// the property changes what CurrentShape returns.
					_shapeLayer.ResetShapeCursor();
					return _shapeLayer.MoveToNextShape();
				}
			}

			#endregion

			/// <summary>
			/// If this method returns true, the DeltaTime property should be treated as
			/// if DeltaTime is null.
			/// </summary>
			/// <returns></returns>
			public bool IsDeltaTimeNull()
			{
				return !_svTime.IsValid();
			}

			/// <summary>
			/// Sets DeltaTime to null
			/// </summary>
			public void SetDeltaTimeNull()
			{
				_svTime.SetInvalid();
			}

			#region ISpatialShapeLayer Members

			/// <summary>
			/// Returns the shape count of this spatial layer.
			/// </summary>
			public long ShapeCount
			{
				get { return _shapeLayer.ShapeCount; }
			}

			/// <summary>
			/// Returns the shape layer type.
			/// </summary>
			public SpatialShapeLayerType ShapeLayerType
			{
				get { return ((ISpatialShapeLayer)_shapeLayer).ShapeLayerType; }
			}

			#endregion

			#region IShapeIterator Members

			/// <summary>
			/// Moves to the next shape. For a polygon shape layer, any spatial value
			/// time data is for that shape.
			/// </summary>
			/// <returns></returns>
			public bool MoveToNextShape()
			{
				return _shapeLayer.MoveToNextShape();
			}

			/// <summary>
			/// Returns the current shape
			/// </summary>
			public IShape CurrentShape
			{
				get { return ((IShapeIterator)_shapeLayer).CurrentShape; }
			}

			/// <summary>
			/// Creates a new shape.
			/// </summary>
			public IShape NewShape()
			{
				return _shapeLayer.NewShape();
			}

			/// <summary>
			/// Resets the shape cursor.
			/// </summary>
			public void ResetShapeCursor()
			{
				_shapeLayer.ResetShapeCursor();
			}

			#endregion

			#region ISpatialLayer Members

			/// <summary>
			/// Returns the type of this spatial layer.
			/// </summary>
			public SpatialLayerType SpatialLayerType
			{
				get { return ((ISpatialLayer)_shapeLayer).SpatialLayerType; }
			}

			#endregion

			#region ISpatialExtentKnown Members

			/// <summary>
			/// Gets the extent of this spatial shape layer.
			/// </summary>
			public ISpatialExtent Extent
			{
				get { return _shapeLayer.Extent; }
			}

			#endregion

			#region IUnitOfMeasureDependent Members

			/// <summary>
			/// Returns the current unit of measures.
			/// </summary>
			public RallaRia.UnitSystem.UnitOfMeasure TargetUnitOfMeasure
			{
				get { return _shapeLayer.TargetUnitOfMeasure; }
			}

			#endregion


			/// <summary>
			/// Defer notifications of change until done
			/// </summary>
			public void BeginUpdate()
			{
				_shapeLayer.BeginUpdate();
			}

			/// <summary>
			/// End updating, and now notify those that want to know.
			/// </summary>
			public void EndUpdate()
			{
				_shapeLayer.EndUpdate();
			}

		}

		/// <summary>
		/// Adds a point to the field feature shape.
		/// </summary>
		/// <param name="x">In the same units as the field feature data</param>
		/// <param name="y">In the same units as the field feature data</param>
		public void AddPoint( double x, double y)
		{
			if ( _spatialLayer == null )
			{
				// The first point on a feature with no layer turns it into an Include feature.
				ShapeType = ShapeType.Include;
			}
			// Points go into the cursor's current shape and part. This relies on the cursor
			// pointing at the shape created by the ShapeType setter; a reset or a completed
			// iteration could leave it elsewhere.
			IShape shape = _spatialLayer.CurrentShape;
			IPart part = shape.CurrentPart;
			IPoint point = part.NewPoint();
			point.SetXY(x,y);
		}
    }
}
