using System;
using System.Collections.Generic;
using RallaRia.GISGeneral;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	/// <summary>
	/// Base of the geometries read from shape files: a bounding box worked out on first use, and
	/// the attribute values of the shape's dBase row.
	/// </summary>
	public abstract class GeometryObject
	{
		private GisExtent _boundingBox;
		private bool _isDirty = true;
		private Dictionary<string, object> _attributeValues;

		public Dictionary<string, object> AttributeValues {
			get {
				if (this._attributeValues == null) {
					this._attributeValues = new Dictionary<string, object> ();
				}
				return this._attributeValues;
			}
			set { this._attributeValues = value; }
		}

		/// <summary>
		/// A box set from outside (the shape file's record header) is kept until IsDirty is set.
		/// </summary>
		public GisExtent BoundingBox {
			get {
				if (this._isDirty) {
					CalculateExtent ();
				}
				return this._boundingBox;
			}
			set {
				this._boundingBox = value;
				this._isDirty = false;
			}
		}

		public bool IsDirty {
			get { return this._isDirty; }
			set { this._isDirty = value; }
		}

		protected abstract void CalculateExtent ();

		/// <summary>Removes vertices closer than tolerance to the line; returns how many.</summary>
		public abstract int Simplify (double tolerance);

		public abstract void Smooth (PolyLineSmoother smoother);

		/// <summary>
		/// Douglas-Peucker: keeps the first and last points and, recursively, every point farther
		/// than tolerance from the line between the points kept around it.
		/// </summary>
		protected static List<MyPoint> DouglasPeuckerReduction (List<MyPoint> points, double tolerance)
		{
			if (points == null || points.Count < 3) {
				return points;
			}
			bool[] keep = new bool[points.Count];
			keep [0] = true;
			keep [points.Count - 1] = true;
			Reduce (points, 0, points.Count - 1, tolerance, keep);
			List<MyPoint> result = new List<MyPoint> ();
			for (int i = 0; i < points.Count; i++) {
				if (keep [i]) {
					result.Add (points [i]);
				}
			}
			return result;
		}

		private static void Reduce (List<MyPoint> points, int first, int last, double tolerance, bool[] keep)
		{
			double maxDistance = 0;
			int farthest = -1;
			for (int i = first + 1; i < last; i++) {
				double distance = DistanceToLine (points [i], points [first], points [last]);
				if (distance > maxDistance) {
					maxDistance = distance;
					farthest = i;
				}
			}
			if (farthest >= 0 && maxDistance > tolerance) {
				keep [farthest] = true;
				Reduce (points, first, farthest, tolerance, keep);
				Reduce (points, farthest, last, tolerance, keep);
			}
		}

		private static double DistanceToLine (MyPoint point, MyPoint start, MyPoint end)
		{
			double length = start.Distance (end);
			if (length == 0) {
				return start.Distance (point);
			}
			return Math.Abs ((end.X - start.X) * (start.Y - point.Y) - (start.X - point.X) * (end.Y - start.Y)) / length;
		}
	}
}
