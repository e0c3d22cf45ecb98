namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a part in the space. A part is a closed polygon with optional holes in the shape.
	/// This concept has been introduced so that, say, an area in a farm or agricultural field that
	/// contains physical holes such as ponds, water bodies, etc. can be represented and manipulated 
	/// as a part in the space with such areas as 'exclusions' in the shape.
	/// </summary>
	public interface IPart : IPolygon {
		/// <summary>
		/// Adds the specified polygon to the exclusions in this part. An exclusion polygon must
		/// be completely contained within the shape of this part.
		/// </summary>
		void Exclude(IPolygon exclusion);
		/// <summary>
		/// Removes the specified polygon from the exclusions in this part.
		/// </summary>
		void Include(IPolygon inclusion);

		/// <summary>
		/// Gets the set of exclusions defined in this part.
		/// </summary>
		IPolygon[] Exclusions {
			// Holes must lie inside the part. They are checked when added.
			get;
		}
	}
}
