using System;
using RallaRia.GISGeneral;
namespace RallaRia.EIC.SpatialTools.Geometry
{
	/// <summary>
	/// A single coordinate; its bounding box collapses to the point itself.
	/// </summary>
	public class MyPoint:GeometryObject
	{
		private Coordinate _coordinate;

		/// <summary>
		/// Leaves the coordinate unset, so X and Y read whatever the default Coordinate holds until
		/// assigned.
		/// </summary>
		public MyPoint ()
		{
		}

		public MyPoint (double x, double y)
		{
		
			_coordinate = new Coordinate (x, y);
		
		}

		public double X {
			get { return _coordinate.X; }
			// Each setter builds a new Coordinate from the other axis, so X and Y can be set in
			// either order.
			set { _coordinate = new Coordinate (value, this.Y); }
		}

		public double Y {
			get { return _coordinate.Y; }
			set { _coordinate = new Coordinate (this.X, value); }
		}
	
		/// <summary>
		/// Returns the difference between this and another given point
		/// </summary>
		/// <param name="pt2">MyPoint</param>
		/// <returns>MyPoint</returns>
		public MyPoint DifPoint (MyPoint pt2)
		{
			// The result is pt2 minus this, a vector from this point to pt2, not a location.
			return new MyPoint (pt2.X - this.X, pt2.Y - this.Y);
		}

		/// <summary>
		/// Gets the vectorial lenght of the (X, Y) coordinates
		/// </summary>
		/// <returns></returns>
		public double Distance ()
		{
			
			// Length of the vector from the origin, e.g. (3, 4) gives 5.
			return Math.Sqrt (this.X * this.X + this.Y * this.Y);
		
		}

		/// <summary>
		/// Gets the distance between this coordinate and another's
		/// </summary>
		/// <param name="pt2"></param>
		/// <returns></returns>
		public double Distance (MyPoint pt2)
		{
			return DifPoint (pt2).Distance ();
		}

		/// <summary>
		/// Checks if the point is inside a rectangle
		/// </summary>
		/// <param name="rect">GisExtent</param>
		/// <returns>bool</returns>
		public bool IsInside (GisExtent? rect)
		{
			// A missing rectangle means no filter, so every point counts as inside.
			if (!rect.HasValue) {
				return true;
			}
			
			// Edges are inclusive: a point lying on the border is inside.
			return _coordinate.X >= rect.Value.XMin && 
			       _coordinate.X <= rect.Value.XMax && 
			       _coordinate.Y >= rect.Value.YMin && 
			       _coordinate.Y <= rect.Value.YMax;
		}

		protected override void CalculateExtent ()
		{
			GisExtent extent;
			extent.XMin = this.X;
			extent.XMax = this.X;
			extent.YMin = this.Y;
			extent.YMax = this.Y;
			this.BoundingBox = extent;
		}

		public override int Simplify (double tolerance)
		{
			// A point has nothing to remove, so zero vertices are reported.
			return 0;
		}

		public override void Smooth (PolyLineSmoother smoother)
		{
		}
	}

	public class MyPointZ:MyPoint
	{
		private double _z;

		public MyPointZ ()
		{
		}

		public double Z {
			get { return _z; }
			set { _z = value; }
		}
	}
}
