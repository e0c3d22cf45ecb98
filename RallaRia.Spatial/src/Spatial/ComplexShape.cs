using System;
using System.Collections;

using RallaRia.Collections;
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;
using RallaRia.Diagnostics;

namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a complex shape which is collection of parts as defined in <see cref="IPart"/>. 
	/// Complex shapes are composed of one or more parts but these parts may or may not be related 
	/// with each other. Complex shapes are useful in manipulating, e.g. operation locations, 
	/// field areas, harvested locations, spraying locations, etc. Complex shapes are part 
	/// generic pair of abstractions in the model which allow multiple parts and allow creation of 
	/// shapes such as a map of a farm which contains lakes.<br/>
	/// <see cref="ComplexShape"/> defines an ordered set of parts. This set represents a part of
	/// space. This set is open under intersection, union, symmetric difference operations and
	/// closed under complementation. Check the methods in this type to see if a part is contained
	/// within the part of space contained in this shape or intersected.
	/// </summary>
	[Serializable()]
	public class ComplexShape : IndexedCollectionBase, IComplexShape {
		#region Constructors
		/// <summary>
		/// Initializes a new instance of <see cref="ComplexShape"/> class based on the
		/// specified set of parts defined in <paramref name="parts"/>.
		/// </summary>
		public ComplexShape(IPart[] parts) {
			// Null parts in the array are stored without a check.
			Items.Capacity = parts.Length;
			for (int i=0; i<parts.Length; i++) {
				Items.Add(parts[i]);
			}
		}
		/// <summary>
		/// Initializes a new instance of <see cref="ComplexShape"/> class based on the
		/// specified set of parts defined in <paramref name="parts"/>.
		/// </summary>
		public ComplexShape(ICollection parts) {
			// Null entries in the collection are added without a check.
			Items.Capacity = parts.Count;
			Items.AddRange(parts);
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Appends the given part to the end of the set of parts this complex shape defines.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="part"/> is 
		/// <see langword="null"/></exception>
		public void Append(IPart part) {
			if (part == null) {
				ExceptionManager.Throw(new ArgumentNullException("part"));
			}
			Items.Add(part);
		}
		/// <summary>
		/// Inserts the given part right before the <paramref name="insertBefore"/> part in
		/// the collection of parts this complex shape defines.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="part"/> or
		/// <paramref name="insertBefore"/> is <see langword="null"/>.</exception>
		public void Insert(IPart part, IPart insertBefore) {
			if (part == null) {
				ExceptionManager.Throw(new ArgumentNullException("part"));
			}
			if (insertBefore == null) {
				ExceptionManager.Throw(new ArgumentNullException("insertBefore"));
			}

			// If insertBefore is not in the set, IndexOf returns -1 and ArrayList.Insert throws
			// ArgumentOutOfRangeException.
			Items.Insert(Items.IndexOf(insertBefore), part);
		}
		/// <summary>
		/// Inserts the given part at the specified index in the collection of parts this 
		/// complex shape defines.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="part"/> is 
		/// <see langword="null"/>.</exception>
		public void Insert(IPart part, int insertBefore) {
			if (part == null) {
				ExceptionManager.Throw(new ArgumentNullException("part"));
			}

			// The index must be between 0 and Count; Count itself appends at the end.
			Items.Insert(insertBefore, part);
		}
		/// <summary>
		/// Removes the given part from the collection of parts this complex shape defines.
		/// </summary>
		public void Remove(IPart part) {
			// A null part or a part that is not in the set is ignored without an error.
			Items.Remove(part);
		}
		/// <summary>
		/// Removes the part at the specified index from the collection of parts this 
		/// complex shape defines.
		/// </summary>
		public void RemoveAt(int index) {
			Items.RemoveAt(index);
		}
		/// <summary>
		/// Returns a copy of this instance of <see cref="ComplexShape"/>.
		/// </summary>
		public object Clone() {
			IPart[] parts = new IPart[base.Count];

			for(int i=0; i<parts.Length; i++) {
				// Deep copy: each part is cloned, including its holes through Part.Clone.
				parts[i] = (IPart)this[i].Clone();
			}
			return new ComplexShape(parts);
		}
		/// <summary>
		/// Moves the vertices of this shape by the specified rectangular offset.
		/// </summary>
		public void Move(double deltaLon, double deltaLat) {
			for (int i=0; i<base.Count; i++) {
				this[i].Move(deltaLon, deltaLat);
			}
		}
		/// <summary>
		/// Determines if the given shape is in the part of space this instance represents.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="shape"/> is 
		/// <see langword="null"/>.</exception>
		public bool Intersects(IShape shape) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			// Cheap test on the bounding boxes first. If the boxes do not overlap, no part needs
			// to be checked.
			if (!Engine.RectanglesIntersect(this.BoundingRectangle, shape.BoundingRectangle)) {
				return false;
			}
			for (int i=0; i<base.Count; i++) {
				if (this[i].Intersects(shape))	{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Determines if the given shape is completely contained within the part of space
		/// this instance represents.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="shape"/> is 
		/// <see langword="null"/>.</exception>
		public bool Contains(IShape shape) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			if (!Engine.RectanglesIntersect(this.BoundingRectangle, shape.BoundingRectangle)) {
				return false;
			}

			// A composite or complex shape is contained only if each of its members is contained.
			// The method calls itself on each member.
			if (shape is ICompositeShape || shape is IComplexShape) {
				IShape[] shapes = new IShape[((ICollection)shape).Count];
				((ICollection)shape).CopyTo(shapes, 0);
				
				for (int i=0; i<shapes.Length; i++) {
					if (!this.Contains(shapes[i])) {
						return false;
					}
				}
				
				return true;
			}
			
			// Any other shape needs just one part that contains it.
			for (int i=0; i<base.Count; i++) {
				if (this[i].Contains(shape)) {
					return true;
				}
			}
			return false;
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Gets a rectangle which represents the bounding box of this shape.
		/// </summary>
		public IRectangle BoundingRectangle {
			get {
				// Recomputed from all parts on every call.
				return Engine.GetBoundingRectangle(this.Items);
			}
		}
		/// <summary>
		/// Gets or sets the part at the specified index.
		/// </summary>
		public IPart this[int index] {
			get {
				return (IPart)Items[index];
			}
			set {
				if (value == null) {
					ExceptionManager.Throw(new ArgumentNullException("value"));
				}
				Items[index] = value;
			}
		}
		#endregion
	}
}
