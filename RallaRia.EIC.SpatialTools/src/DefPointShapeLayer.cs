using System.Data;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// Summary description for PointShapesLayer.
	/// </summary>
	public class DefPointShapeLayer : DefShapeLayerBase, ISpatialShapeLayer
	{
#region DataColumn Members

		/// <summary>
		/// X Coordinate column
		/// </summary>
		private DataColumn _dcX;

		/// <summary>
		/// Y Coordinate column
		/// </summary>
		private DataColumn _dcY;
		
		/// <summary>
		/// Shape column (to hold Points)
		/// </summary>
		private DataColumn _dcShape;
#endregion

#region Constructors and Destructors
		/// <summary>
		/// Constructor -- same complient as ShapeLayerBase
		/// Just inits the necessary Datacolumns
		/// </summary>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		public DefPointShapeLayer(UnitOfMeasure uomSource, UnitOfMeasure uomTarget) : 
			base(uomSource, uomTarget)
		{
			// Coordinate columns are added in the constructor, before any attribute columns.
			_dcX = AddColumn("X", typeof(double));
			_dcY = AddColumn("Y", typeof(double));
			_dcShape = AddColumn("Shape", typeof(DefPointShape));
		}
		#endregion

#region internal members/properties
		/// <summary>
		/// Getters and setters for the DataColumns
		/// </summary>
		internal DataColumn XCoordinateColumn
		{
			get
			{
				return _dcX;
			}
			set
			{
				_dcX = value;
			}
		}
		internal DataColumn YCoordinateColumn
		{
			get
			{
				return _dcY;
			}
			set
			{
				_dcY = value;
			}
		}
		#endregion
		
		#region ISpatialLayer Members
		/// <summary>
		/// Getters for ISpatialLayer and ISpatialShapeLayer properties
		/// </summary>
		public RallaRia.VALVIDEX.SpatialTools.Interfaces.SpatialShapeLayerType ShapeLayerType
		{
			get
			{
				return RallaRia.VALVIDEX.SpatialTools.Interfaces.SpatialShapeLayerType.point;
			}
		}

		/// <summary>
		/// Getter for the CurrentShape
		/// uses the Shape column to store a DefPointShape 
		/// </summary>
		public override IShape CurrentShape
		{
			get
			{
				// Throws when there is no current row, such as before the first move or past the
				// last shape.
				DefPointShape point = (DefPointShape) CurrentRow[_dcShape.Ordinal];
				return point;
			}
		}

		/// <summary>
		/// Returns a new Shape
		/// </summary>
		/// <returns></returns>
		public override IShape NewShape()
		{
			DataRow nRow = NewRow();
			// The row is added before the shape is built, so IC values have their new row when the
			// shape is created.
			AddRow(nRow);
			DefPointShape newPoint = new DefPointShape(this, nRow);
			// The shape object is kept in its own row so CurrentShape can return it later.
			nRow[_dcShape.Ordinal]= newPoint;
			return newPoint;
		}

		/// <summary>
		/// Getter for the SpatialLayerType
		/// </summary>
		public SpatialLayerType SpatialLayerType
		{
			get
			{
				return RallaRia.VALVIDEX.SpatialTools.Interfaces.SpatialLayerType.shape;
			}
		}
		#endregion
	}
}
