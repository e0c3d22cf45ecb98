using System.Collections.Generic;
using RallaRia.GISGeneral;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	/// <summary>
	/// A polyline of one or more line strings (the parts of a shape file record).
	/// </summary>
	public class MyPolyLine:GeometryObject
	{
		private List<MyLineString> _lines;

		public List<MyLineString> Lines {
			get {
				if (this._lines == null) {
					this._lines = new List<MyLineString> ();
				}
				return this._lines;
			}
		}

		public override int Simplify (double tolerance)
		{
			int nRemoved = 0;
			foreach (MyLineString line in this.Lines) {
				nRemoved += line.Simplify (tolerance);
			}
			this.IsDirty = true;
			return nRemoved;
		}

		public override void Smooth (PolyLineSmoother smoother)
		{
			foreach (MyLineString line in this.Lines) {
				line.Smooth (smoother);
			}
			this.IsDirty = true;
		}

		/// <summary>
		/// Union of the line boxes; with no lines the box stays all zero (empty).
		/// </summary>
		protected override void CalculateExtent ()
		{
			GisExtent extent = new GisExtent ();
			for (int i = 0; i < this.Lines.Count; i++) {
				GisExtent box = this.Lines [i].BoundingBox;
				if (i == 0) {
					extent = box;
					continue;
				}
				if (extent.XMin > box.XMin) extent.XMin = box.XMin;
				if (extent.XMax < box.XMax) extent.XMax = box.XMax;
				if (extent.YMin > box.YMin) extent.YMin = box.YMin;
				if (extent.YMax < box.YMax) extent.YMax = box.YMax;
			}
			this.BoundingBox = extent;
		}
	}
}
