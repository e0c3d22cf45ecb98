namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a complex shape which is collection of parts as defined in <see cref="IPart"/>. 
	/// Complex shapes are composed of one or more parts but these parts may or may not be related 
	/// with each other. Complex shapes are useful in manipulating, e.g. operation locations, 
	/// field areas, harvested locations, spraying locations, etc. Complex shapes are part 
	/// generic pair of abstractions in the model which allow multiple parts and allow creation of 
	/// shapes such as a map of a farm which contains lakes.<br/>
	/// <see cref="IComplexShape"/> defines an ordered set of parts. This set represents a part of
	/// space. This set is open under intersection, union, symmetric difference operations and
	/// closed under complementation. Check the methods in this type to see if a part is contained
	/// within the part of space contained in this shape or intersected.
	/// </summary>
	public interface IComplexShape : IShape {

		/// <summary>
		/// Gets the number of parts defined in this complex shape.
		/// </summary>
		int Count{
			// Number of parts in the shape.
			get;
		}

		/// <summary>
		/// Gets or sets the part at the specified index.
		/// </summary>
		IPart this[int index] {
			get;
			// Setting a null part is expected to be rejected by implementations.
			set;
		}

		/// <summary>
		/// Appends the given part to the collection of parts this complex shape defines
		/// </summary>
		void Append(IPart part);
		/// <summary>
		/// Inserts the given part right before the <paramref name="insertBefore"/> part in
		/// the collection of parts this complex shape defines.
		/// </summary>
		void Insert(IPart part, IPart insertBefore);
		/// <summary>
		/// Inserts the given part at the specified index in the collection of parts this 
		/// complex shape defines.
		/// </summary>
		void Insert(IPart part, int insertBefore);
		/// <summary>
		/// Removes the given part from the collection of parts this complex shape defines.
		/// </summary>
		void Remove(IPart part);
		/// <summary>
		/// Removes the part at the specified index from the collection of parts this 
		/// complex shape defines.
		/// </summary>
		void RemoveAt(int index);
	}
}
