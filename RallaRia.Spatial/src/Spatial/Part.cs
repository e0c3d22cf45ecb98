using System;
using System.Collections;
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;

namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a part in the space. A part is a closed polygon with optional holes in the shape.
	/// This concept has been introduced so that, say, an area in a farm or agricultural field that
	/// contains physical holes such as ponds, water bodies, etc. can be represented and manipulated 
	/// as a part in the space with such areas as 'exclusions' in the shape.
	/// </summary>
	[Serializable()]
	public class Part : Polygon, IPart {
		#region Fields
		/// <summary>
		/// Holes of this part. Each one is checked against the boundary when it is added, and equal
		/// polygons are stored only once.
		/// </summary>
		private ArrayList _exclusions = new ArrayList();
		#endregion
		
		#region Constructors
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="points"/>.
		/// </summary>
		public Part(ICollection points): base(points) {
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="points"/>.
		/// </summary>
		public Part(IPoint[] points): base(points) {
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="polygon"/>.
		/// </summary>
		public Part(IPolygon polygon): base(polygon) {
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="points"/> and <paramref name="exclusions"/>
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="points"/> or 
		/// <paramref name="exclusions"/> are <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">If <paramref name="exclusions"/> is an invalid exclusion.</exception>
		public Part(ICollection points, ICollection exclusions): base(points) {
			// The boundary points have already been stored by the base constructor before the
			// exclusions are checked.
			if (exclusions == null) {
				ExceptionManager.Throw(new ArgumentNullException("exclusions"));
			}
			// Exclusions are added in order. Each one is checked by Contains against the holes
			// added before it, so a later hole that touches an earlier one is rejected.
			foreach (IPolygon exclusion in exclusions) {
				Exclude(exclusion);
			}
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="points"/> and <paramref name="exclusions"/>
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="points"/> or 
		/// <paramref name="exclusions"/> are <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">If <paramref name="exclusions"/> is an invalid exclusion.</exception>
		public Part(IPoint[] points, IPolygon[] exclusions): base(points) {
			if (exclusions == null) {
				ExceptionManager.Throw(new ArgumentNullException("exclusions"));
			}
			for (int i=0; i<exclusions.Length; i++) {
				Exclude(exclusions[i]);
			}
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="polygon"/> and <paramref name="exclusions"/>
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="points"/> or 
		/// <paramref name="exclusions"/> are <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">If <paramref name="exclusions"/> is an invalid exclusion.</exception>
		public Part(IPolygon polygon, ICollection exclusions): base(polygon) {
			if (exclusions == null) {
				ExceptionManager.Throw(new ArgumentNullException("exclusions"));
			}
			foreach (IPolygon exclusion in exclusions) {
				Exclude(exclusion);
			}
		}
		/// <summary>
		/// Constructs a new instance of <see cref="Part"/> based on the specified
		/// <paramref name="polygon"/> and <paramref name="exclusions"/>
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="points"/> or 
		/// <paramref name="exclusions"/> are <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">If <paramref name="exclusions"/> is an invalid exclusion.</exception>
		public Part(IPolygon polygon, IPolygon[] exclusions): base(polygon) {
			if (exclusions == null) {
				ExceptionManager.Throw(new ArgumentNullException("exclusions"));
			}
			for (int i=0; i<exclusions.Length; i++) {
				Exclude(exclusions[i]);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Adds the specified polygon to the exclusions in this part. An exclusion polygon must
		/// be completely contained within the shape of this part.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="exclusion"/> is
		/// <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">If <paramref name="exclusion"/> is an invalid exclusion.</exception>
		public void Exclude(IPolygon exclusion) {
			if (exclusion == null) {
				ExceptionManager.Throw(new ArgumentNullException("exclusion"));
			}
			if (!this.Contains(exclusion)) {
				ExceptionManager.Throw(new ArgumentException(Strings.InvalidExclusion, "exclusion"));
			}
			// A polygon equal to one already stored is ignored rather than added again.
			if (!_exclusions.Contains(exclusion)) {
				_exclusions.Add(exclusion);
			}
		}
		/// <summary>
		/// Removes the specified polygon from the exclusions in this part.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="inclusion"/> is
		/// <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentException">If <paramref name="inclusion"/> is not an exclusion of this part.</exception>
		public void Include(IPolygon inclusion) {
			if (inclusion == null) {
				ExceptionManager.Throw(new ArgumentNullException("inclusion"));
			}
			if (_exclusions.Contains(inclusion)) {
				_exclusions.Remove(inclusion);
			}
			else {
				ExceptionManager.Throw(new ArgumentException(Strings.InvalidInclusion, "inclusion"));
			}
		}
		#endregion
		
		#region Overridable Methods
		/// <summary>
		/// Moves the vertices of the shape by the specified rectangular offset.
		/// </summary>
		public override void Move(double deltaLon, double deltaLat) {
			// The boundary moves first and then every hole moves by the same offset, so the holes
			// stay inside the boundary.
			base.Move(deltaLon, deltaLat);

			foreach (IPolygon exclusion in this.Exclusions) {
				exclusion.Move(deltaLon, deltaLat);
			}
		}
		/// <summary>
		/// Appends the specified point to the line of this polygon.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="point"/> is
		/// <see langword="null"/>.</exception>
		/// <exception cref="System.InvalidOperationException">If there are exclusions already
		/// defined for this part and the part boundary is being modified.</exception>
		public override void Append(IPoint point) {
			if (point == null) {
				ExceptionManager.Throw(new ArgumentNullException("point"));
			}
			// Holes were checked against the current boundary. Any boundary edit could leave a
			// hole outside it, so edits are refused while holes exist.
			if (_exclusions.Count != 0) {
				ExceptionManager.Throw(new InvalidOperationException(Strings.CannotModifyPartBoundary));
			}
			base.Append(point);
		}
		/// <summary>
		/// Inserts the specified point before a given point in the line of this polygon.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="point"/> is
		/// <see langword="null"/>.</exception>
		/// <exception cref="System.InvalidOperationException">If there are exclusions already
		/// defined for this part and the part boundary is being modified.</exception>
		public override void Insert(IPoint point, IPoint insertBefore) {
			if (point == null) {
				ExceptionManager.Throw(new ArgumentNullException("point"));
			}
			if (_exclusions.Count != 0) {
				ExceptionManager.Throw(new InvalidOperationException(Strings.CannotModifyPartBoundary));
			}
			base.Insert(point, insertBefore);
		}
		/// <summary>
		/// Inserts the specified point before the given index in the line of this polygon.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="point"/> is
		/// <see langword="null"/>.</exception>
		/// <exception cref="System.InvalidOperationException">If there are exclusions already
		/// defined for this part and the part boundary is being modified.</exception>
		public override void Insert(IPoint point, int insertBefore) {
			if (point == null) {
				ExceptionManager.Throw(new ArgumentNullException("point"));
			}
			if (_exclusions.Count != 0) {
				ExceptionManager.Throw(new InvalidOperationException(Strings.CannotModifyPartBoundary));
			}
			base.Insert(point, insertBefore);
		}
		/// <summary>
		/// Removes the specified point from the line of this polygon.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">If <paramref name="point"/> is
		/// <see langword="null"/>.</exception>
		/// <exception cref="System.InvalidOperationException">If there are exclusions already
		/// defined for this part and the part boundary is being modified.</exception>
		public override void Remove(IPoint point) {
			if (point == null) {
				ExceptionManager.Throw(new ArgumentNullException("point"));
			}
			if (_exclusions.Count != 0) {
				ExceptionManager.Throw(new InvalidOperationException(Strings.CannotModifyPartBoundary));
			}
			base.Remove(point);
		}
		/// <summary>
		/// Removes the point at the specified index in the line of this polygon.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">If there are exclusions already
		/// defined for this part and the part boundary is being modified.</exception>
		public override void RemoveAt(int index) {
			// Same rule as the other boundary edits: refused while any hole exists.
			if (_exclusions.Count != 0) {
				ExceptionManager.Throw(new InvalidOperationException(Strings.CannotModifyPartBoundary));
			}
			base.RemoveAt(index);
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Gets the set of exclusions defined in this part.
		/// </summary>
		public IPolygon[] Exclusions {
			get {
				// A new array is built on every call. Changing the array does not change the
				// stored holes, but the polygons inside it are the stored instances.
				return (IPolygon[])_exclusions.ToArray(typeof(IPolygon));
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns a copy of this instance of <see cref="Part"/>.
		/// </summary>
		public override object Clone() {
			// The boundary is copied first. The holes are then added back through Exclude, so each
			// one is checked again against the copied boundary.
			Part clone = new Part((IPolygon)this);

			foreach (IPolygon exclusion in this.Exclusions) {
				clone.Exclude(exclusion);
			}
			return clone;
		}
		/// <summary>
		/// Determines if this part intersects the specified shape other than using one
		/// or more of its exclusions.
		/// </summary>
		public override bool Intersects(IShape shape) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}
			
			// If the boundary test fails, the holes cannot change the answer, so they are not
			// checked.
			if (!base.Intersects(shape)) {
				return false;
			}
			foreach (IPolygon exclusion in this.Exclusions) {
				// A shape that lies wholly inside one hole does not meet the filled area of the
				// part.
				if (exclusion.Contains(shape)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Determines if this part contains the specified shape within it except in its
		/// exclusions.
		/// </summary>
		public override bool Contains(IShape shape) {
			if (shape == null) {
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			}

			// The shape must first be inside the outer boundary.
			if (!base.Contains(shape)) {
				return false;
			}
			foreach (IPolygon exclusion in this.Exclusions) {
				// If the shape touches any hole, even partly, it is not contained.
				if (exclusion.Intersects(shape)) {
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}
