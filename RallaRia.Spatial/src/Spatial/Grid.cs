using System;
using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a grid in the space. Grids are useful for storing properties of the partitioned space.
	/// Each grid contains rows and columns and can be used to store properties of partitions in
	/// space, e.g. an organization can study the space of a part of an agricultural field and can
	/// use grids to store properties such as chlorophyll level, temperature, moisture, etc. in each
	/// partition of space that the grid describes.
	/// </summary>
	[Serializable()]
	public class Grid : Rectangle, IGrid {
		#region Fields
		/// <summary>
		/// Column count; defaults to 1 and is replaced by every constructor. Values are stored as
		/// given, with no range check.
		/// </summary>
		private int _width    = 1;
		/// <summary>
		/// Row count; defaults to 1 and is replaced by every constructor. Values are stored as
		/// given, with no range check.
		/// </summary>
		private int _height   = 1;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Constructs a new instance of <see cref="Grid"/> based on the specified values.
		/// </summary>
		public Grid(IPoint southWest, IPoint northEast, int width, int height): base(southWest, northEast) {
			_width  = width;
			_height = height;
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Grid"/> based on the specified values.
		/// </summary>
		public Grid(IRectangle rectangle, int width, int height): base(rectangle) {
			_width  = width;
			_height = height;
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Grid"/> based on the specified values.
		/// </summary>
		public Grid(IPoint southWest, int width, int height, double cellWidth, double cellHeight) : 
		base(southWest, new Point(southWest.Longitude + cellWidth  * width, southWest.Latitude + cellHeight * height)) {
			_width  = width;
			_height = height;
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Returns a copy of this instance of <see cref="Grid"/>.
		/// </summary>
		public override object Clone() {
			// The copy keeps the same corner points and the same column and row counts as this
			// grid.
			return new Grid(this.SouthWest, this.NorthEast, this.Width, this.Height);
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Gets the width of the grid.
		/// </summary>
		public int Width {
			get {
				return _width;
			}
		}
		/// <summary>
		/// Gets the height of the grid.
		/// </summary>
		public int Height {
			get {
				return _height;
			}
		}
		#endregion
	}
}
