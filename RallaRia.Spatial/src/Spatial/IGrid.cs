namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a grid in the space. Grids are useful for storing properties of the partitioned space.
	/// Each grid contains rows and columns and can be used to store properties of partitions in
	/// space, e.g. an organization can study the space of a part of an agricultural field and can
	/// use grids to store properties such as chlorophyll level, temperature, moisture, etc. in each
	/// partition of space that the grid describes.
	/// </summary>
	public interface IGrid : IShape {
		/// <summary>
		/// Gets the width of the grid.
		/// </summary>
		int Width {
			// Number of columns.
			get;
		}
		/// <summary>
		/// Gets the height of the grid.
		/// </summary>
		int Height {
			// Number of rows.
			get;
		}

		/// <summary>
		/// "South West" most location from where this grid extends
		/// </summary>
		IPoint SouthWest {
			// Lower-left corner; the grid extends east and north from here.
			get;
		}
		/// <summary>
		/// "North east" most location until which this grid extends
		/// </summary>
		IPoint NorthEast {
			// Upper-right corner; the grid extends no further east or north than this.
			get;
		}
	}
}
