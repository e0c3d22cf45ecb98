namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Axis-aligned box; an all-zero box counts as empty.
	/// </summary>
	public struct GisExtent
	{
		public double XMin;
		public double XMax;
		public double YMin;
		public double YMax;

		public bool IsEmpty ()
		{
			// The second pattern has min above max and also counts as empty.
			return (XMax == 0 && XMin == 0 && YMax == 0 && YMin == 0) ||
				(XMax == -1 && XMin == 1 && YMax == -1 && YMin == 1);
		}

		/// <summary>
		/// True when the point lies inside the box or on its edge.
		/// </summary>
		public bool Contains (double x, double y)
		{
			return x >= XMin && x <= XMax && y >= YMin && y <= YMax;
		}

		/// <summary>
		/// True when the two boxes overlap or touch, as for Intersects.
		/// </summary>
		public bool IsNeighbor (GisExtent extent)
		{
			return Intersects (extent);
		}

		public bool Intersects (GisExtent? rect)
		{
			// A missing rectangle means no filter, so it always intersects.
			if (!rect.HasValue) {
				return true;
			}
			// Touching edges count as intersecting.
			return !((rect.Value.XMin > this.XMax) || (rect.Value.XMax < this.XMin) || (rect.Value.YMin > this.YMax) || (rect.Value.YMax < this.YMin));
		}
	}
}
