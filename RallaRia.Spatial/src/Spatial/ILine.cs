namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a line in space. Lines are useful to define shapes like roads, paths, field
	/// boundaries, tracks, led lines, etc. <see cref="ILine"/> are vectors of points in the 
	/// space, i.e. each <see cref="ILine"/> is an ordered set of two dimensional points. 
	/// <see cref="ILine"/> isn't a closed shape, i.e. neither the points overlap nor the same point
	/// is the first and the last point in the part.
	/// </summary>
	public interface ILine : IShape {
		/// <summary>
		/// Gets the number of vertices/points defined in this line. 
		/// </summary>
		int Count{
			// Number of vertices. The first and last vertices are not joined.
			get;
		}
		/// <summary>
		/// Gets or sets a vertex/point in this line at the specified index. 
		/// </summary>
		IPoint this[int index] {
			get;
			// The order of vertices defines the path of the line.
			set;
		}

		/// <summary>
		/// Appends the given point to the set of vertices/points defined in this line. 
		/// </summary>
		void Append(IPoint point);
		/// <summary>
		/// Inserts the given point to the set of vertices/points defined in this 
		/// line before the <paramref name="insertBefore"/> point. 
		/// </summary>
		void Insert(IPoint point, IPoint insertBefore);
		/// <summary>
		/// Inserts the given point to the set of vertices/points defined in this 
		/// line before the <paramref name="insertBefore"/> index. 
		/// </summary>
		void Insert(IPoint point, int insertBefore);
		/// <summary>
		/// Removes the specified point from the set of vertices/points defined in
		/// this line. 
		/// </summary>
		void Remove(IPoint point);
		/// <summary>
		/// Removes the point at the specified index from the set of vertices/points 
		/// defined in this line. 
		/// </summary>
		void RemoveAt(int index);
	}
}
