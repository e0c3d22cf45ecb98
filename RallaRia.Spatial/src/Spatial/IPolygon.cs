namespace RallaRia.Spatial {
	/// <summary>
	/// Closed line. Set operations on it return complex shapes, because the result can have several
	/// parts.
	/// </summary>
	public interface IPolygon : ILine {
		#region Interface Methods
		/// <summary>
		/// Returns the union of this polygon and another polygon
		/// </summary>
		IComplexShape Union(IPolygon polygon);
		/// <summary>
		/// Returns the intersection of this polygon and another polygon
		/// </summary>
		IComplexShape Intersection(IPolygon polygon);
		/// <summary>
		/// Returns the symmetic difference of this polygon and another polygon
		/// </summary>
		IComplexShape SymmetricDifference(IPolygon polygon);
		#endregion
	}
}
