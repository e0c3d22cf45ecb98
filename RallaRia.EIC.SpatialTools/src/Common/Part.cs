using System;
using System.Collections;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
	//////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The serializable representation of a part.
	/// </summary>
	//////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class Part : Polygon, IPart
	{
		private		ArrayList		_exclusions = new ArrayList();
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="polygon">The "copy" constructor.</param>
		//////////////////////////////////////////////////////////////////////////
		public Part(IPolygon polygon) : base(polygon) {}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Marks a portion of a part as an exclusion. A part can have multiple exclusions, 
		/// but all must lie within the boundary of the part.
		/// </summary>
		/// <param name="exclusion">The exclusion.</param>
		/// <exception cref="ArgumentNullException">exclusion is null.</exception>
		/// <exception cref="ArgumentException">exclusion is not contained within the part.</exception>
		//////////////////////////////////////////////////////////////////////////
		public void Exclude(IPolygon exclusion)
		{
			if (exclusion == null)
			{
				throw new ArgumentNullException("exclusion");
			}

			// This calls the overridden Contains, so a new exclusion is rejected if it lies
			// outside the boundary or intersects any exclusion already held. Exclusions therefore
			// never overlap one another.
			if (!Contains(exclusion))
			{
				throw new ArgumentException(SpatialTools.InvalidExclusion, "exclusion");
			}

			// ArrayList.Contains compares with Equals, so an exclusion equal to one already held
			// is not added a second time.
			if (!_exclusions.Contains(exclusion))
			{
				_exclusions.Add(exclusion);
			}
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gets the list of exclusions.
		/// </summary>
		/// <returns>The list of exclusions.</returns>
		//////////////////////////////////////////////////////////////////////////
		public IPolygon[] Exclusions
		{
			get
			{
				// A new array is built on each call, so changing the returned array does not
				// change the held list. The polygons in it are the held instances, though.
				return (IPolygon[]) _exclusions.ToArray(typeof(IPolygon));
			}
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Appends a point to the point list.
		/// </summary>
		/// <param name="point">The point to add.</param>
		/// <exception cref="ArgumentNullException">point is null.</exception>
		/// <exception cref="InvalidOperationException">A part can no longer be edited after having exclusions assigned.</exception>
		//////////////////////////////////////////////////////////////////////////
		public override void Append(IPoint point)
		{
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}				
			// Once any exclusion exists, the outline is frozen, because changing it could leave an
			// exclusion outside the boundary. The null check comes first, so a null point raises
			// ArgumentNullException even on a locked part.
			if (_exclusions.Count > 0)
			{
				throw new InvalidOperationException(SpatialTools.CannotModifyPartBoundary);
			}
			base.Append(point);							
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Inserts a point into the point list before the index specified.
		/// </summary>
		/// <param name="point">The point to insert.</param>
		/// <param name="insertBefore">The index of the point before which to insert.</param>
		/// <exception cref="ArgumentNullException">point is null.</exception>
		/// <exception cref="InvalidOperationException">A part can no longer be edited after having exclusions assigned.</exception>
		//////////////////////////////////////////////////////////////////////////
		public override void Insert(IPoint point, int insertBefore)
		{
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			// The lock rule is the same as in Append.
			if (_exclusions.Count > 0)
			{
				throw new InvalidOperationException(SpatialTools.CannotModifyPartBoundary);
			}
			base.Insert(point, insertBefore);
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Inserts a point into the point list before the point specified.
		/// </summary>
		/// <param name="point">The point to insert.</param>
		/// <param name="insertBefore">The point before which to insert.</param>
		/// <exception cref="ArgumentNullException">point is null.</exception>
		/// <exception cref="InvalidOperationException">A part can no longer be edited after having exclusions assigned.</exception>
		//////////////////////////////////////////////////////////////////////////
		public override void Insert(IPoint point, IPoint insertBefore)
		{
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			if (_exclusions.Count > 0)
			{
				throw new InvalidOperationException(SpatialTools.CannotModifyPartBoundary);
			}
			base.Insert(point, insertBefore);
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Removes a point from the point list.
		/// </summary>
		/// <param name="point">The point to delete.</param>
		/// <exception cref="ArgumentNullException">point is null.</exception>
		/// <exception cref="InvalidOperationException">A part can no longer be edited after having exclusions assigned.</exception>
		//////////////////////////////////////////////////////////////////////////
		public override void Remove(IPoint point)
		{
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			if (_exclusions.Count > 0)
			{
				throw new InvalidOperationException(SpatialTools.CannotModifyPartBoundary);
			}
			base.Remove(point);
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Removes a value from the point list.
		/// </summary>
		/// <param name="index">The index of the point to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException">index is out of range.</exception>
		/// <exception cref="InvalidOperationException">A part can no longer be edited after having exclusions assigned.</exception>
		//////////////////////////////////////////////////////////////////////////
		public override void RemoveAt(int index)
		{
			// There is no null check here. Checking the index is left to the base class, after the
			// lock check.
			if (_exclusions.Count > 0)
			{
				throw new InvalidOperationException(SpatialTools.CannotModifyPartBoundary);
			}
			base.RemoveAt(index);
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Creates a copy of the current Part object.
		/// </summary>
		/// <returns>A clone of the current Part.</returns>
		//////////////////////////////////////////////////////////////////////////
		public override object Clone()
		{
			// The boundary is copied before any exclusion is added. Exclude needs that boundary
			// for its containment check, and the boundary lock would otherwise block nothing here.
			Part clone = new Part(this);

			// Each exclusion goes back through Exclude, so it is checked again against the copied
			// boundary. The clone holds copies of the exclusion objects where they can be cloned,
			// so moving one part does not move the other's exclusions.
			foreach (IPolygon exclusion in this.Exclusions)
			{
				ICloneable cloneable = exclusion as ICloneable;
				clone.Exclude(cloneable != null ? (IPolygon) cloneable.Clone() : exclusion);
			}

			return clone;
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Moves the shape in space.
		/// </summary>
		/// <param name="deltaLon">The delta to add to the longitude of each point.</param>
		/// <param name="deltaLat">The delta to add to the latitude of each point.</param>
		//////////////////////////////////////////////////////////////////////////
		public override void Move(double deltaLon, double deltaLat)
		{
			base.Move(deltaLon, deltaLat);

			// The boundary moves first and each exclusion then moves by the same delta, so the
			// exclusions stay inside it. The array is a new snapshot, but its elements are the
			// stored objects, so moving them moves the held exclusions.
			foreach (IPolygon exclusion in this.Exclusions)
			{
				// Clone copies exclusion objects, so moving here does not move those of any
				// clone made from this part.
				exclusion.Move(deltaLon, deltaLat);
			}
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gets a value indicating if this part intersects the given shape.
		/// If the shape is contained wholly within an exclusion, this method 
		/// returns false.
		/// </summary>
		/// <param name="shape">The shape to evaluate.</param>
		/// <returns>True or false.</returns>
		//////////////////////////////////////////////////////////////////////////
		public override bool Intersects(IShape shape)
		{
			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			// Outside the outer boundary, the exclusions cannot matter, so they are skipped.
			if (!base.Intersects(shape))
			{
				return false;
			}

			// A shape lying wholly inside an exclusion only touches a hole, so it does not count
			// as intersecting. With no exclusions, the base result stands.
			foreach (IPolygon exclusion in this.Exclusions)
			{
				if (exclusion.Contains(shape))
				{
					return false;
				}
			}

			return true;
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gets a value indicating if this part contains the given shape. 
		/// If the shape intersects an exclusion, this method returns false.
		/// </summary>
		/// <param name="shape">The shape to evaluate.</param>
		/// <returns>True or false.</returns>
		//////////////////////////////////////////////////////////////////////////
		public override bool Contains(IShape shape)
		{
			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			// Containment fails if the outer boundary alone does not contain the shape.
			if (!base.Contains(shape))
			{
				return false;
			}

			// Touching any exclusion breaks containment, since part of the shape would lie in a
			// hole. With no exclusions, the base result stands.
			foreach (IPolygon exclusion in this.Exclusions)
			{
				if (exclusion.Intersects(shape))
				{
					return false;
				}
			}

			return true;
		}
	}
}
