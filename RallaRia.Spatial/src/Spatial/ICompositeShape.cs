namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a composite shape that is a composition of multiple (not necessarily) unrelated 
	/// shapes. A valid example of such a composite shape is a combination of points, lines, parts, 
	/// and complex shapes, above and beyond composite shapes. The model has these types of abstract 
	/// concepts to ensure support for aggregation of logical locations possible with most logistics
	/// machines.
	/// </summary>
	public interface ICompositeShape : IShape {
		/// <summary>
		/// Gets the number of shapes defined in this composite shape.
		/// </summary>
		int Count{
			// Number of member shapes, which may themselves be composite.
			get;
		}

		/// <summary>
		/// Gets or sets the shape at the specified index.
		/// </summary>
		IShape this[int index] {
			get;
			// Setting a null shape is expected to be rejected by implementations.
			set;
		}

		/// <summary>
		/// Appends the given shape into the set of shapes defined in this composition.
		/// </summary>
		void Append(IShape shape);
		/// <summary>
		/// Inserts the given shape into the set of shapes defined in this composition.
		/// Ther insert position is given in <paramref name="insertBefore"/>.
		/// </summary>
		void Insert(IShape shape, IShape insertBefore);
		/// <summary>
		/// Inserts the given shape into the set of shapes defined in this composition
		/// at the specified <paramref name="insertBefore"/> index.
		/// </summary>
		void Insert(IShape shape, int insertBefore);
		/// <summary>
		/// Removes the given shape from the set of shapes defined in this composition.
		/// </summary>
		void Remove(IShape shape);
		/// <summary>
		/// Removes the shape at the given index from the set of shapes defined in this 
		/// composition.
		/// </summary>
		void RemoveAt(int index);
	}
}
