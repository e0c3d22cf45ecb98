using System;
using System.Data;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Exceptions;

namespace RallaRia.SpatialII.DefaultImplementation
{
	#region DefPointShapeLayer
	/// <summary>
	/// Default implementation of <see cref="ISpatialLayer"/> of type SpatialPointLayerType
	/// </summary>
	public class DefPointShapeLayer : DefShapeLayerBase, ISpatialShapeLayer
	{
        #region historialDataPoint Initialization
        /// <summary>
        /// X and Y are added after the base constructor, so they are the first two columns, before
        /// any spatial value columns.
        /// </summary>
        public DefPointShapeLayer(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
			: base(uomSource, uomTarget)
		{
			_dcX = AddColumn("X",typeof(double));
			_dcY = AddColumn("Y",typeof(double));
		}
		
		internal DataColumn XCoordinateColumn
		{
			get { return _dcX;}
			set { _dcX = value;}
		}
		
		internal DataColumn YCoordinateColumn
		{
			get { return _dcY;}
			set { _dcY = value;}
		}
	
		private DataColumn _dcX;
		private DataColumn _dcY;

		#endregion
		
		#region DefPointShapeLayer members

		/// <summary>
		/// Gets the shape layer type.
		/// </summary>
		/// <value>An <c><see cref="SpatialShapeLayerType"/></c>
		/// representing the shape layer type.</value>
		public SpatialShapeLayerType ShapeLayerType
		{
			get { return SpatialShapeLayerType.Point; }
		}
        #endregion

		#region DefShapeLayerBase members
		/// <summary>
		/// Gets the current shape pointed to by the shape iterator.
		/// </summary>
		/// <value>An <c>IShape</c> containing the current shape, or <c>null</c> if
		/// the shape iterator does not point to a valid shape.</value>
		public override IShape CurrentShape
		{
			// Wraps the current row in a new object on every read; when the cursor is not on a
			// shape the row passed in is null.
			get { return new DefPointShape(this, CurrentRow);}
		}

		/// <summary>
		/// Creates and returns a new shape, which has been automatically added to the layer.
		/// </summary>
		/// <returns>An <c>IShape</c> containing the new shape.</returns>
		public override IShape NewShape()
		{
			DataRow row = NewRow();
			AddRow(row);
			return new DefPointShape(this, row);
		}
		#endregion

		#region ISpatialLayer Members
		/// <summary>
		/// Gets the spatial layer type.
		/// </summary>
		public SpatialLayerType SpatialLayerType
		{
			get { return SpatialLayerType.Shape; }
		}
		#endregion
	}
	#endregion
	#region DefPolygonShapeLayer

	/// <summary>
	/// Underlying implementation of a Polygon layer. 
	/// </summary>
	public class DefPolygonShapeLayer : DefShapeLayerBase, ISpatialShapeLayer
	{
		#region DefPolygonShapeLayer initialization
		/// <summary>
		/// The whole polygon object is stored in a single column of the row.
		/// </summary>
		public DefPolygonShapeLayer(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
			: base(uomSource, uomTarget)
		{
			_dcShape = AddColumn("Shape",typeof(DefPolygonShape));
		}
		#endregion
		/// <summary>
		/// Returns <c>true</c> if any of the shapes contains points.
		/// This is a somewhat expensive operation.
		/// </summary>
		public bool HasPoints()
		{
			bool hasPoints = false;
			this.ResetShapeCursor();

			while(this.MoveToNextShape() && !hasPoints)
			{
				IShape polygon = this.CurrentShape;

				polygon.ResetPartCursor();

				while(polygon.MoveToNextPart() && !hasPoints)
				{
					IPart ring = polygon.CurrentPart;

					ring.ResetPointCursor();

					while(ring.MoveToNextPoint() && !hasPoints)
					{
						hasPoints = true;
					}
				}
			}
			return hasPoints;
		}

		private DataColumn _dcShape;

		#region ISpatialShapeLayer Members
		
		public SpatialShapeLayerType ShapeLayerType
		{
			get { return SpatialShapeLayerType.Polygon; }
		}
		#endregion
		#region DefShapeLayerBase members
		/// <summary>
		/// Gets the current shape pointed to by the shape iterator.
		/// </summary>
		/// <value>An <c>IShape</c> containing the current shape, or <c>null</c> if
		/// the shape iterator does not point to a valid shape.</value>
		public override IShape CurrentShape
		{
			// Null before the first shape and after the last, as the cursor leaves the current row
			// null there.
			get 
			{ 
				if (this.CurrentRow == null)
					return null;

				DefPolygonShape polygon = (DefPolygonShape) this.CurrentRow[_dcShape.Ordinal];

				return polygon;
			}
		}

		/// <summary>
		/// Creates and returns a new shape, which has been automatically added to the layer.
		/// </summary>
		/// <returns>An <c>IShape</c> containing the new shape.</returns>
		public override IShape NewShape()
		{
			// AddRow runs before the shape is stored so the spatial values see the new row, and
			// the shape is written into the row already in the table.
			DataRow row = NewRow();
			
			AddRow(row);	
			
			DefPolygonShape shape = new DefPolygonShape(this);

			row[_dcShape.Ordinal] = shape;
			
			return shape; 
		}
		#endregion

		#region ISpatialLayer Members
		/// <summary>
		/// Gets the spatial layer type.
		/// </summary>
		public SpatialLayerType SpatialLayerType
		{
			get { return SpatialLayerType.Shape; }
		}
		#endregion
	}
	#endregion
	#region DefLineShapeLayer
	/// <summary>
	/// Defines a line shape layer.
	/// </summary>
	public class DefLineShapeLayer : DefShapeLayerBase, ISpatialShapeLayer
	{
		#region line shape layer initialization
		/// <summary>
		/// Line shapes are kept as whole objects in a single column, as for polygons.
		/// </summary>
		public DefLineShapeLayer(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
			: base(uomSource, uomTarget)
		{
			_dcShape = AddColumn("Shape",typeof(DefLineShape));
		}

		private DataColumn _dcShape;
		#endregion
		#region ISpatialShapeLayer Members

		public SpatialShapeLayerType ShapeLayerType
		{
			get { return SpatialShapeLayerType.Line; }
		}
		#endregion

		#region DefShapeLayerBase members
		/// <summary>
		/// Gets the current shape pointed to by the shape iterator.
		/// </summary>
		/// <value>An <c>IShape</c> containing the current shape, or <c>null</c> if
		/// the shape iterator does not point to a valid shape.</value>
		public override IShape CurrentShape
		{
			get 
			{ 
				if (this.CurrentRow == null)
					return null;

				DefLineShape lineShape = (DefLineShape) this.CurrentRow[_dcShape.Ordinal];
				return lineShape; 
			}
		}

		/// <summary>
		/// Creates and returns a new shape, which has been automatically added to the layer.
		/// </summary>
		/// <returns>An <c>IShape</c> containing the new shape.</returns>
		public override IShape NewShape()
		{
			// Same order as for polygons: the row is added, making it current, before the shape
			// object is stored in it.
			DataRow row = NewRow();
			
			AddRow(row);	
			
			DefLineShape shape = new DefLineShape(this);
			
			row[_dcShape.Ordinal] = shape;
			
			return shape; 
		}
		#endregion

		#region ISpatialLayer Members
		/// <summary>
		/// Gets the spatial layer type.
		/// </summary>
		public SpatialLayerType SpatialLayerType
		{
			get { return SpatialLayerType.Shape; }
		}
		#endregion
	}
	#endregion
	#region DefSpatialExtent

	/// <summary>
	/// Simple implementation of ISpatialExtent.
	/// </summary>
	public class DefSpatialExtent : ISpatialExtent
	{
		public DefSpatialExtent()
		{
		}

		/// <summary>
		/// Copies the coordinate references; the target unit is taken from South, if South is set.
		/// </summary>
		public DefSpatialExtent(ISpatialExtent extent)
		{
			_south = extent.South;
			_north = extent.North;
			_east = extent.East;
			_west = extent.West;
			_uomTarget = _south != null ? _south.TargetUnitOfMeasure : null;
		}

		#region ISpatialExtent Members

		/// <summary>
		/// Gets or sets the North coordinate.
		/// </summary>
		public BaseNumber North
		{
			// Reading a coordinate also sets its target unit to the extent's, changing the stored
			// object itself.
			get 
			{ 
				if (_uomTarget != null && _north != null)
				{
					_north.TargetUnitOfMeasure = _uomTarget;
				}
				return _north;
			}	
			// The first non-null coordinate assigned while no target unit is set fixes the target
			// unit: its own target unit if present, otherwise its source unit.
			set 
			{
				_north = value;
				if (_uomTarget == null && !NorvaZo.IsNull(_north) )
				{
					if (_north.TargetUnitOfMeasure != null)
					{
						_uomTarget = _north.TargetUnitOfMeasure;
					}
					else
					{
						_uomTarget = _north.SourceUnitOfMeasure;	
					}
				}
					
			}
		}

		/// <summary>
		/// Gets or sets the South coordinate.
		/// </summary>
		public BaseNumber South
		{
			get 
			{ 
				if (_uomTarget != null && _south != null)
				{
					_south.TargetUnitOfMeasure = _uomTarget;
				}
				return _south;
			}
			set 
			{
				_south = value;
				if (_uomTarget == null && !NorvaZo.IsNull(_south))
				{
					if (_south.TargetUnitOfMeasure != null)
					{
						_uomTarget = _south.TargetUnitOfMeasure;
					}
					else
					{
						_uomTarget = _south.SourceUnitOfMeasure;
					}
				}
				
			}
		}

		/// <summary>
		/// Gets or sets the East coordinate.
		/// </summary>
		public BaseNumber East
		{
			get 
			{ 
				if (_uomTarget != null && _east != null)
				{
					_east.TargetUnitOfMeasure = _uomTarget;
				}
				return _east;
			}
			set 
			{
				_east = value;
				if (_uomTarget == null && !NorvaZo.IsNull(_east))
				{
					if (_east.TargetUnitOfMeasure != null)
					{
						_uomTarget = _east.TargetUnitOfMeasure;
					}
					else
					{
						_uomTarget = _east.SourceUnitOfMeasure;
					}
				}
				
			}
		}

		/// <summary>
		/// Gets or sets the West coordinate.
		/// </summary>
		public BaseNumber West
		{
			get 
			{ 
				if (_uomTarget != null && _west != null)
				{
					_west.TargetUnitOfMeasure = _uomTarget;
				}
				return _west;
			}
			set 
			{
				_west = value;
				if (_uomTarget == null && !NorvaZo.IsNull(_west))
				{
					if (_west.TargetUnitOfMeasure != null)
					{
						_uomTarget = _west.TargetUnitOfMeasure;
					}
					else
					{
						_uomTarget = _west.SourceUnitOfMeasure;
					}
				}	
				
			}
		}

		/// <summary>
		/// Returns the South West corner.
		/// </summary>
		public IPoint SouthWest
		{
			get
			{
				DefPointStandAlone swPoint = null;

				// An extent missing any one coordinate has no corners, so null is returned.
				if (!IsNull()) 
				{
					swPoint = new DefPointStandAlone(_west, _south);
				}

				return swPoint;
			}
		}

		/// <summary>
		/// Returns the NorthEast corner.
		/// </summary>
		public IPoint NorthEast
		{
			get
			{
				DefPointStandAlone nePoint = null;

				if (!IsNull()) 
				{
					nePoint = new DefPointStandAlone(_east, _north);
				}

				return nePoint;
			}
		}

		/// <summary>
		/// Determines whether the extent is empty.
		/// </summary>
		/// <returns>A bool indicating whether the extent is empty</returns>
		public bool IsNull()
		{
			return (_west == null || _east == null || _south == null || null == _north);
		}

		/// <summary>
		/// Sets the extent to empty (without any coordinates).
		/// </summary>
		public void SetNull()
		{
			_west = null;
			_east = null;
			_north = null;
			_south = null;
		}

		/// <summary>
		/// Gets the Width of the extent - corresponding to East - West.
		/// </summary>
		public BaseNumber Width
		{
			get
			{
				if (IsNull())
				{
					return null;
				}
				else
				{
					// Width and height are only defined when all four coordinates are set; the
					// result takes the extent's target unit, e.g. East 10 and West 4 give 6.
					BaseNumber width = _east - _west;
					width.TargetUnitOfMeasure = _uomTarget;
					return width;
				}
			}
		}

		/// <summary>
		/// Gets the Height of the extent - corresponding to North - South.
		/// </summary>
		public BaseNumber Height
		{
			get
			{
				if (IsNull())
				{
					return null;
				}
				else
				{
					BaseNumber height = _north - _south;
					height.TargetUnitOfMeasure = _uomTarget;
					return height;
				}
			}
		}

		/// <summary>
		/// Sets the ISpatialExtent values.
		/// </summary>
		/// <param name="north">North coordinate.</param>
		/// <param name="south">South coordinate.</param>
		/// <param name="east">East coordinate.</param>
		/// <param name="west">West coordinate.</param>
		public void Set(BaseNumber  north,  BaseNumber  south, 
			BaseNumber  east,  BaseNumber  west)
		{
			// Unlike the property setters, this does not derive the target unit.
			_north	= north;
			_south	= south;
			_east	= east;
			_west	= west;
		}

		/// <summary>
		/// Gets or sets the UnitOfMeasure to which the coordinates are converted. (Display only).
		/// </summary>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			get{ return _uomTarget; }
			set{ _uomTarget = value; }
		}

		#endregion

		public void CopyFrom(ISpatialExtent extent)
		{
			if (extent == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Extent));

			// All four coordinates must share a unit type; the check reads each one, so a null
			// coordinate in the source fails here.
			if (extent.East.SourceUnitOfMeasure.UnitType != extent.West.SourceUnitOfMeasure.UnitType ||
				extent.East.SourceUnitOfMeasure.UnitType != extent.North.SourceUnitOfMeasure.UnitType ||
				extent.East.SourceUnitOfMeasure.UnitType != extent.South.SourceUnitOfMeasure.UnitType)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.UnitTypesDontMatch));
			}

			// Coordinates are shared with the source extent, and the target unit is left as it
			// was.
			_west	= extent.West;
			_east   = extent.East;
			_south	= extent.South;
			_north	= extent.North;
		}

		private BaseNumber	_south;
		private BaseNumber	_north;
		private BaseNumber	_east;
		private BaseNumber	_west;
		private UnitOfMeasure _uomTarget;
	}
	#endregion
}
