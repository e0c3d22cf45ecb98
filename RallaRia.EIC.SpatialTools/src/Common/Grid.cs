using System;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
	/// <summary>
	/// Materialization of two IPoint objects.
	/// </summary>
	/// <remarks>
	/// SouthWest is the start and NorthEast is the end of  materialization of an IGrid shape. SouthWest, NorthEast, Width and Height property values are immutable in the context, that the defined parameters can
	/// never be changed over the object's life span.
	/// <p>IGrid inherits IRectangle members</p>
	/// </remarks>
	[Serializable]
	public class Grid : Rectangle, IGrid
	{
		/// <summary>
		/// These grid counts are kept apart from the corner points; the constructors do not check
		/// that they are positive.
		/// </summary>
		private int _width = 1;
		private int _height = 1;
		
		public Grid(IPoint southWest, IPoint northEast, int width, int height) : base(southWest, northEast)
		{
			_width = width;
			_height = height;
		}

		/// <summary>
		/// Create a grid from a rectangle (southwest and northeast) and a specified width/height
		/// </summary>
		/// <param name="rectangle">IRectangle</param>
		/// <param name="width">int</param>
		/// <param name="height">int</param>
		public Grid(IRectangle rectangle, int width, int height) : base(rectangle)
		{
			_width = width;
			_height = height;
		}
		/// <summary>
		/// Create a grid from a start point (southwest) and a number of cells and a cellSize(width and height)
		/// </summary>
		/// <param name="southWest">IPoit</param>
		/// <param name="width">int</param>
		/// <param name="cellWidth">double</param>
		/// <param name="height">int</param>
		/// <param name="cellHeight">double</param>
		public Grid(IPoint southWest, int width, int height, double cellWidth, double cellHeight) 
			: base(
			southWest, 
			new Point(southWest.Longitude + cellWidth * width, southWest.Latitude + cellHeight * height))
		{
			_width = width;
			_height = height;
		}

		#region IGrid Membres

		/// <summary>
		/// Gets an integer value of grid width in map pixels.
		/// </summary>
		public int Width
		{
			get
			{
				return _width;
			}
		}

		/// <summary>
		/// Gets an integer value of the grid's height in map pixels.
		/// </summary>
		public int Height
		{
			get
			{
				return _height;
			}
		}
		
		/// <summary>
		/// Create an independent copy of the grid.
		/// </summary>
		/// <returns>
		/// Cloned independent copy of the grid.
		/// </returns>
		public override object Clone()
		{
			// The corner points are passed as they are; whether they are copied depends on the
			// Rectangle constructor.
			return new Grid(this.SouthWest, this.NorthEast, this.Width, this.Height);
		}
		#endregion
	}
}
