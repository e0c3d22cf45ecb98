/*
 * Stores a ring as a vertex list and offers an orientation test. Simplify and Smooth replace that
 * list, and the bounding box is computed from it.
 */
using System;
using System.Collections.Generic;
using RallaRia.GISGeneral;
namespace RallaRia.EIC.SpatialTools.Geometry
{
	public class MyRing:GeometryObject
	{
		private List<MyPoint> _vertices;

		public List<MyPoint> Vertices {
			get {
				if (this._vertices == null) {
					this._vertices = new List<MyPoint> ();
				}
				return this._vertices;
			}
			set { this._vertices = value; }
		}

		/// <summary>
		/// Determines if a RING is CCW
		/// </summary>
		/// <returns>True if the Ring is CounterClockWise</returns>
		public bool IsCounterClockWise ()
		{
			// Only a strictly greater Y replaces the candidate, so the first vertex among equal
			// topmost ones is chosen.
			MyPoint topmost = new MyPoint (double.MinValue, double.MinValue);
			int index = 0;
			for (int i = 0; i < this._vertices.Count; i++) {
				if (topmost.Y < this._vertices [i].Y) {
					topmost = this._vertices [i];
					index = i;
				}
			}
			// The wrap uses Count - 2 and 1, skipping the last slot, because a closed ring repeats
			// its first vertex there.
			int prev = index - 1;
			if (prev < 0) {
				prev = this._vertices.Count - 2;
			}
			int next = index + 1;
			if (next >= this._vertices.Count) {
				next = 1;
			}
			// This is the cross product of (next - top) and (prev - top), and a positive value
			// means counter-clockwise. For the ring (0,0),(1,0),(1,1),(0,1),(0,0), the top is
			// (1,1), prev is (1,0) and next is (0,1). The area is (-1)(-1) - (0)(0) = 1, so the
			// result is true.
			double area = (this._vertices [next].X - topmost.X) * (this._vertices [prev].Y - topmost.Y) - (this._vertices [next].Y - topmost.Y) * (this._vertices [prev].X - topmost.X);
			if (area == 0) {
				return this._vertices [prev].X > this._vertices [next].X;//If area == 0 then it's aligned. If the prev coordinate has a X greater than next has a X this is in CCW, Otherwise it's CW
			}
			return area > 0;
		}

		public override int Simplify (double tolerance)
		{
			// Returns the number of vertices removed, the count before minus the count after the
			// reduction.
			int nRemoved = this.Vertices.Count;
			List<MyPoint> simplified = DouglasPeuckerReduction (this.Vertices, tolerance);
			this.Vertices = simplified;
			nRemoved = nRemoved - this.Vertices.Count;
			return nRemoved;
		}

		public override void Smooth (PolyLineSmoother smoother)
		{
			smoother.Vertices = this.Vertices;
			smoother.Smooth ();
			this.Vertices = smoother.SmoothedVertices;
		}

		/// <summary>
		/// An empty vertex list leaves every bound at zero.
		/// </summary>
		protected override void CalculateExtent ()
		{
			GisExtent extent;
			extent = new GisExtent ();
			if (this.Vertices.Count > 0) {
				extent.XMin = Vertices [0].X;
				extent.XMax = Vertices [0].X;
				extent.YMin = Vertices [0].Y;
				extent.YMax = Vertices [0].Y;

				foreach (var point in Vertices) {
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
	}
}
