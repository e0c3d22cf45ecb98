/*
 * Holds a polygon as separate lists of exterior and interior rings. Simplify and Smooth are passed
 * on to every ring, and the polygon is then marked dirty. The polygon's box is the union of its
 * rings' boxes.
 */
using System.Collections.Generic;
using RallaRia.GISGeneral;
namespace RallaRia.EIC.SpatialTools.Geometry
{
	public class MyPolygon:GeometryObject
	{
		private List<MyRing> _interiors;
		private List<MyRing> _exteriors;

		public MyPolygon ()
		{
		}

		public List<MyRing> Interiors {
			get {
				if (_interiors == null) {
					this._interiors = new List<MyRing> ();
				}
				return this._interiors;
			}
		}

		public List<MyRing> Exteriors {
			get {
				if (_exteriors == null) {
					this._exteriors = new List<MyRing> ();
				}
				return this._exteriors;
			}
		}

		public override int Simplify (double tolerance)
		{
			// The total is summed over both ring lists. For example, exteriors losing 3 vertices
			// and interiors losing 2 return 5.
			int nRemoved = 0;
			foreach (MyRing ring in this.Exteriors) {
				nRemoved += ring.Simplify (tolerance);
			}
			foreach (var interior in this.Interiors) {
				nRemoved += interior.Simplify (tolerance);
			}
			this.IsDirty = true;
			return nRemoved;
		}

		public override void Smooth (PolyLineSmoother smoother)
		{
			foreach (MyRing ring in this.Exteriors) {
				ring.Smooth (smoother);
			}
			foreach (var interior in this.Interiors) {
				interior.Smooth (smoother);
			}
			this.IsDirty = true;
		}

		/// <summary>
		/// The union starts from the first exterior box rather than from zeros, so coordinates that
		/// are all positive do not pull the minimum down to 0.
		/// </summary>
		protected override void CalculateExtent ()
		{
			GisExtent? extent;
			GisExtent com = new GisExtent ();
			if (this.Exteriors.Count > 0) {
				com = this.Exteriors [0].BoundingBox;
			}
			// Exteriors with X ranges 0..10 and 5..20 merge to 0..20.
			foreach (var ring in this.Exteriors) {
				extent = ring.BoundingBox;
				if (com.XMin > extent.Value.XMin) {
					com.XMin = extent.Value.XMin;
				}
				if (com.XMax < extent.Value.XMax) {
					com.XMax = extent.Value.XMax;
				}
				if (com.YMin > extent.Value.YMin) {
					com.YMin = extent.Value.YMin;
				}
				if (com.YMax < extent.Value.YMax) {
					com.YMax = extent.Value.YMax;
				}
			}
			foreach (MyRing ring in this.Interiors) {
				extent = ring.BoundingBox;
				// With no exteriors, the box is still the all-zero empty value, so the first
				// interior box is taken whole instead of being merged with zeros.
				if (com.IsEmpty ()) {
					com = extent.Value;
				} else {
					if (com.XMin > extent.Value.XMin) {
						com.XMin = extent.Value.XMin;
					}
					if (com.XMax < extent.Value.XMax) {
						com.XMax = extent.Value.XMax;
					}
					if (com.YMin > extent.Value.YMin) {
						com.YMin = extent.Value.YMin;
					}
					if (com.YMax < extent.Value.YMax) {
						com.YMax = extent.Value.YMax;
					}
				}
			}
			this.BoundingBox = com;
		}
	}
}
