using System;
using System.Collections;

using RallaRia.Collections;
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;
using RallaRia.Diagnostics;

namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a composite shape that is a composition of multiple (not necessarily) unrelated 
	/// shapes. A valid example of such a composite shape is a combination of points, lines, parts, 
	/// and complex shapes, above and beyond composite shapes. The model has these types of abstract 
	/// concepts to ensure support for aggregation of logical locations possible with most logistics
	/// machines.
	/// </summary>
	[Serializable()]
	public class CompositeShape : IndexedCollectionBase, ICompositeShape {
		#region Constructors
		/// <summary>
		/// Constructs a new instance of <see cref="CompositeShape"/> based on the specified set
		/// of <paramref name="shapes"/> .
		/// </summary>
		public CompositeShape(IShape[] shapes) {
			// Reserves room for every input shape up front. A null array throws here, and null
			// elements are not checked.
			Items.Capacity = shapes.Length;
			for (int i=0; i<shapes.Length; i++) {
				Items.Add(shapes[i]);
			}
		}
		/// <summary>
		/// Constructs a new instance of <see cref="CompositeShape"/> based on the specified 
		/// collection of <paramref name="shapes"/> .
		/// </summary>
		public CompositeShape(ICollection shapes) {
			// Null entries in the collection are added without a check.
			Items.Capacity = shapes.Count;
			Items.AddRange(shapes);
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Appends the given shape to the set of shapes defined in this composition.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="shape"/> is 
		/// <see langword="null"/>.</exception>
		public void Append(IShape shape) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			
			Items.Add(shape);
		}
		/// <summary>
		/// Inserts the given shape into the set of shapes defined in this composition. The
		/// insert location is given in <paramref name="insertBefore"/>.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="shape"/> or 
		/// <paramref name="insertBefore"/> are <see langword="null"/>.</exception>
		public void Insert(IShape shape, IShape insertBefore) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			if (insertBefore == null) {
				ExceptionManager.Throw(new ArgumentNullException("insertBefore"));
			}
			
			// If insertBefore is not in the set, IndexOf returns -1 and ArrayList.Insert throws
			// ArgumentOutOfRangeException.
			Items.Insert(Items.IndexOf(insertBefore), shape);
		}
		/// <summary>
		/// Inserts the given shape into the set of shapes defined in this composition at
		/// the specified index.
		/// </summary>
		void ICompositeShape.Insert(IShape shape, int insertBefore) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			
			Items.Insert(insertBefore, shape);
		}
		/// <summary>
		/// Removes the given shape from the set of shapes defined in this composition.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="shape"/> is 
		/// <see langword="null"/>.</exception>
		public void Remove(IShape shape) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			Items.Remove(shape);
		}
		/// <summary>
		/// Removes he shape at the specified index from the set of shapes defined in this
		/// composition.
		/// </summary>
		public void RemoveAt(int index) {
			Items.RemoveAt(index);
		}
		/// <summary>
		/// Returns a copy of this instance of <see cref="CompositeShape"/>.
		/// </summary>
		public object Clone() {
			// Deep copy: each member shape is cloned, so moving the copy leaves this instance
			// unchanged.
			IShape[] shapes = new IShape[base.Count];

			for(int i=0; i<shapes.Length; i++) {
				shapes[i] = (IShape)this[i].Clone();
			}
			return new CompositeShape(shapes);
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
			// Cheap test on the bounding boxes first. If the boxes do not overlap, no member shape
			// needs to be checked.
			if (!Engine.RectanglesIntersect(this.BoundingRectangle, shape.BoundingRectangle)) {
				return false;
			}
			for (int i=0; i<base.Count; i++) {
				if (this[i].Intersects(shape)) {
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

			// A collection of shapes is contained only if every one of its members is contained.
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
			
			// Any other shape needs just one member that contains it.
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
				// Recomputed from all members on every call; nothing is cached.
				return Engine.GetBoundingRectangle(Items);
			}
		}
		/// <summary>
		/// Gets or sets the shape at the specified index.
		/// </summary>
		public IShape this[int index] {
			get {
				return (IShape)Items[index];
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
