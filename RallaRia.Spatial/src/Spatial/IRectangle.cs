namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a two dimensional rectangle in space. Rectangles are useful to define bounding boxes
	/// for geographical areas, shapes like fields, orchards, exclusion areas, regions, etc. 
	/// </summary>
	public interface IRectangle : IShape {
		/// <summary>
		/// Gets or sets the "South West" most point where this rectangle begins from.
		/// </summary>
		IPoint SouthWest {
			get;
			// Together with NorthEast this sets the rectangle's extent. It is used as a bounding
			// box to reject shapes quickly.
			set;
		}
		/// <summary>
		/// Gets or sets the "North East" most point until where this rectangle extends.
		/// </summary>
		IPoint NorthEast {
			get;
			// The upper-right corner that bounds the rectangle.
			set;
		}
	}
}
