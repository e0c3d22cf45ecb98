namespace RallaRia.Spatial {
	/// <summary>
	/// Base type for all the shapes in space. Two dimensional shapes in space are defined as a set, 
	/// this interface includes methods that describe relation of a shape with another shape or a part
	/// of space. This implies with which another shape, is an instance of <see cref="IShape"/> 
	/// containing operation or the other way around. 
	/// </summary>
	public interface IShape {

		#region Methods

		/// <summary>
		/// Returns a copy of this instance of <see cref="IShape"/>.
		/// </summary>
		object Clone();

		/// <summary>
		/// Moves the vertices of the shape by the specified rectangular offset.
		/// </summary>
		void Move(double deltaLon, double deltaLat);

		/// <summary>
		/// Determines if the given shape is in the part of space this instance represents.
		/// </summary>
		bool Intersects(IShape shape);
		/// <summary>
		/// Determines if the given shape is completely contained within the part of space
		/// this instance represents.
		/// </summary>
		bool Contains(IShape shape);
		#endregion

		
		#region Properties

		/// <summary>
		/// Gets a rectangle which represents the bounding box of this shape.
		/// </summary>
		IRectangle BoundingRectangle {
			// Used for a fast overlap check before the detailed shape tests.
			get;
		}
		#endregion
	}
}
