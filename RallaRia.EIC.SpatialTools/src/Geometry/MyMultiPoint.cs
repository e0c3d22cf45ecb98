/*
 * Treats a list of points as one geometry. It computes the bounding box from the point
 * coordinates, and for Simplify and Smooth it replaces the list with the output of the base
 * class's Douglas-Peucker reduction or of the given smoother.
 */
using System.Collections.Generic;
using RallaRia.GISGeneral;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	public class MyMultiPoint:GeometryObject
	{
		private List<MyPoint> _points;

		/// <summary>
		/// Created on first access, so setting this to null gives back a new empty list on the next
		/// read.
		/// </summary>
		public virtual List<MyPoint> Points {
			get {
				if (this._points == null) {
					this._points = new List<MyPoint> ();
				}
				return this._points;
			}
			set { this._points = value; }
		}

		/// <summary>
		/// An empty list leaves all four bounds at zero, and GisExtent.IsEmpty treats that as
		/// empty.
		/// </summary>
		protected override void CalculateExtent ()
		{
			GisExtent extent;
			extent = new GisExtent ();
			if (this.Points.Count > 0) {
				extent.XMin = Points[0].X;
				extent.XMax = Points[0].X;
				extent.YMin = Points[0].Y;
				extent.YMax = Points[0].Y;

				foreach (var point in Points) {
					if (extent.XMin > point.X)
						extent.XMin = point.X;

					if (extent.XMax < point.X)
						extent.XMax = point.X;

					if (extent.YMin > point.Y)
						extent.YMin = point.Y;

					if (extent.YMax < point.Y)
						extent.YMax = point.Y;
				}
			}
			this.BoundingBox = extent;
		}

		/// <summary>
		/// Returns the number of points removed. For example, 10 points reduced to 6 returns 4.
		/// </summary>
		public override int Simplify (double tolerance)
		{
			int nRemoved = this.Points.Count;
			List<MyPoint> simplified = DouglasPeuckerReduction (this.Points, tolerance);
			this.Points = simplified;
			nRemoved = nRemoved - this.Points.Count;
			return nRemoved;
		}

		public override void Smooth (PolyLineSmoother smoother)
		{
			smoother.Vertices = this.Points;
			smoother.Smooth ();
			this.Points = smoother.SmoothedVertices;
		}
	}


	public class MyMultiPointZ:MyMultiPoint
	{
	}
}
