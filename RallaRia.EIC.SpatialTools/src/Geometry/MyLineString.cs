/*
 * Holds the vertices of one open path; Simplify and Smooth replace the vertex list and mark the
 * object dirty, and CalculateExtent rebuilds the bounding box from it.
 */
using System.Collections.Generic;
using RallaRia.GISGeneral;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	/// <summary>
	/// One part of a polyline: an open path of vertices.
	/// </summary>
	public class MyLineString:GeometryObject
	{
		private List<MyPoint> _vertices;

		/// <summary>
		/// Created empty on first read, so a read never returns null, even after null was assigned.
		/// </summary>
		public List<MyPoint> Vertices {
			get {
				if (this._vertices == null) {
					this._vertices = new List<MyPoint> ();
				}
				return this._vertices;
			}
			set { this._vertices = value; }
		}

		public override int Simplify (double tolerance)
		{
			// Holds the count before reduction; the return is before minus after, e.g. 10 vertices
			// reduced to 6 returns 4.
			int nRemoved = this.Vertices.Count;
			this.Vertices = DouglasPeuckerReduction (this.Vertices, tolerance);
			this.IsDirty = true;
			return nRemoved - this.Vertices.Count;
		}

		public override void Smooth (PolyLineSmoother smoother)
		{
			smoother.Vertices = this.Vertices;
			smoother.Smooth ();
			this.Vertices = smoother.SmoothedVertices;
			this.IsDirty = true;
		}

		protected override void CalculateExtent ()
		{
			GisExtent extent = new GisExtent ();
			// With no vertices the box stays a freshly constructed GisExtent; otherwise it is
			// seeded from the first vertex, so one point gives a box of zero width and height.
			if (this.Vertices.Count > 0) {
				extent.XMin = extent.XMax = Vertices [0].X;
				extent.YMin = extent.YMax = Vertices [0].Y;
				foreach (var point in Vertices) {
					if (extent.XMin > point.X) extent.XMin = point.X;
					if (extent.XMax < point.X) extent.XMax = point.X;
					if (extent.YMin > point.Y) extent.YMin = point.Y;
					if (extent.YMax < point.Y) extent.YMax = point.Y;
				}
			}
			this.BoundingBox = extent;
		}
	}
}
