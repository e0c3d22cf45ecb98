using System;
using System.Collections;
using RallaRia.Collections;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
	/// <summary>
	/// Ordered collection of IShape objects organized as a list.
	/// </summary>
	/// <remarks>
	/// Use this materializaion of a complex shape object to create an instance of a composit-
	/// type shape and then add or remove members of the optionally ordered list of IShape objects.
	/// <p> CompositeShape inherits the functionality of IndexedCollectionBase. </p>
	/// </remarks>
	/// <example>
	/// This following example addes three shapes to the collection. In this example the
	/// order of the elements in the collection is not importand, and the Append method is 
	/// utilized.
	/// <code>
	/// IShape myIShape;
	/// IRectangle myRectangle;
	/// IArc myArc;
	/// CompositeShape myCompositeShape = new CompositeShape(new IShape[0]);
	/// myCompositeShape.Append(myIShape);
	/// myCompositeShape.Append(myRectangle);
	/// myCompositeShape.Append(myArc);
	/// </code>
	/// </example>
	/// <seealso cref="IndexedCollectionBase" />
	/// <exclude/>
	[Serializable]
	public class CompositeShape : IndexedCollectionBase, ICompositeShape
	{
		#region Constructors

		/// <summary>
		/// Initializes an instance of the composit shape.
		/// </summary>
		/// <param name="shapes">
		/// An array of initialized shapes.
		/// </param>
		public CompositeShape(IShape[] shapes)
		{
			// Capacity is set first so adding the shapes never resizes the list. Null entries are
			// not checked here, unlike in Append and the indexer.
			Items.Capacity = shapes.Length;

			for (int i = 0; i < shapes.Length; i++)
			{
				Items.Add(shapes[i]);
			}
		}

		/// <summary>
		/// Initializes a <see cref="CompositeShape"/> instance with
		/// the specified collection.
		/// </summary>
		/// <param name="shapes">
		/// A collection of <see cref="IShape"/> objects.
		/// </param>
		public CompositeShape(ICollection shapes)
		{
			// The collection is added as given, without a type or null check on its items.
			Items.Capacity = shapes.Count;
			Items.AddRange(shapes);
		}
		#endregion

		#region IShape member for CompositeShape
		/// <summary>
		/// Gets or sets a shape at the specified index.
		/// </summary>
		/// <value>
		/// An <see cref="IShape"/> member of this composite shape.
		/// </value>
		/// <exception cref="System.ArgumentNullException">
		/// The value set is <see langword="null"/>.
		/// </exception>
		public IShape this[int index]
		{
			get
			{
				return (IShape)Items[index];
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				Items[index] = value;
			}
		}

		/// <summary>
		/// Append a new shape to the existing clollection of shapes.
		/// </summary>
		/// <param name="shape">
		/// A new shape to be appended to the existing collection.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// The shape specified is null;
		/// </exception>
		public void Append(IShape shape)
		{
			if(shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			Items.Add(shape);
		}

		/// <summary>
		/// Insert a new shape to an existing collection of shapes.
		/// </summary>
		/// <param name="shape">
		/// A new shape to be inserted in the existing collection.
		/// </param>
		/// <param name="insertBefore">
		/// The shape before which the new shape is to be inserted.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// Either the shape or the insertBefore shape is null.
		/// </exception>
		public void Insert(IShape shape, IShape insertBefore)
		{
			if(shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			if(insertBefore == null)
			{
				throw new ArgumentNullException("insertBefore");
			}

			// If insertBefore is not in the list, IndexOf returns -1 and Items.Insert rejects that
			// index.
			Items.Insert(Items.IndexOf(insertBefore), shape);
		}

		/// <summary>
		/// Insert a new shape to an existing collection of shapes.
		/// </summary>
		/// <param name="shape">
		/// A new shape to be inserted in the existing collection.
		/// </param>
		/// <param name="insertBefore">
		/// A number denoting an ordered location where the new shape is 
		/// to be inserted into.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// The shape is null.
		/// </exception>
		void ICompositeShape.Insert(IShape shape, int insertBefore)
		{
			if(shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			// The index must be between 0 and Count; Count appends.
			Items.Insert(insertBefore, shape);
		}

		/// <summary>
		/// Remove a shape from the existing collection.
		/// </summary>
		/// <param name="shape">
		/// A new shape to be removed from the existing collection.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// An input shape is null
		/// </exception>
		public void Remove(IShape shape)
		{
			if(shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			Items.Remove(shape);
		}

		/// <summary>
		/// Remove a shape at the specified index.
		/// </summary>
		/// <param name="index">
		/// Specifies the index of the shape to remove.
		/// </param>
		public void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}
		#endregion

		#region IClonable members

		/// <summary>
		/// Create a clone of this composite shape.
		/// </summary>
		/// <returns>
		/// A clone of this composite shape.
		/// </returns>
		public object Clone()
		{
			IShape[] cloned = new IShape[Count];

			for (int i = 0; i < Count; i++)
			{
				// Each member is cloned on its own, so moving the copy does not move the original
				// members.
				cloned[i] = (IShape)this[i].Clone();
			}

			return new CompositeShape(cloned);
		}

		#endregion

		#region IMoveable members
		/// <summary>
		/// Move the location of the composite shape by the amount specified.
		/// </summary>
		/// <param name="deltaLon">
		/// The amount to move in the gegraphic unit of longitude.
		/// </param>
		/// <param name="deltaLat">
		/// The amount to move in the geographic unit of latitude.
		/// </param>
		public void Move(double deltaLon, double deltaLat)
		{
			for (int i = 0; i < Count; i++)
			{
				// Each member moves in place; the bounding rectangle is rebuilt on every read, so
				// it follows the move.
				this[i].Move(deltaLon, deltaLat);
			}
		}

		#endregion

		#region IClipable members
		/// <summary>
		/// Determines whether a shape intersects with one of the composite's shape members.
		/// </summary>
		/// <param name="shape">
		/// The shape to test for intersection.
		/// </param>
		/// <returns>
		/// True if the shape intersects any of the composite's shape members.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// The shape parameter is null.
		/// </exception>
		public bool Intersects(IShape shape)
		{
			if(shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			// The bounding-rectangle test rejects distant shapes cheaply before any member is
			// tested.
			if(BoundingShape.Intersects(BoundingRectangle, shape.BoundingRectangle) == false)
			{
				return false;
			}

			for (int i = 0; i < Count; i++) 
			{
				if(this[i].Intersects(shape))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether the composite shape contains the shape.
		/// </summary>
		/// <param name="shape"></param>
		/// <returns></returns>
		public bool Contains(IShape shape)
		{
			if(shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			if(BoundingShape.Intersects(BoundingRectangle, shape.BoundingRectangle) == false)
			{
				return false;
			}

			// Composite or complex shapes are contained only when every part is contained; they
			// are read through ICollection, so they must implement it.
			if(shape is ICompositeShape || shape is IComplexShape)
			{
				IShape[] otherShapes = new IShape[((ICollection)shape).Count];
				((ICollection)shape).CopyTo(otherShapes, 0);
				for (int i = 0 ; i < otherShapes.Length ; i++)
				{
					if(! Contains(otherShapes[i]))
					{
						return false;
					}
				}
				return true;
			}

			for (int i = 0; i < Count; i++) 
			{
				if(this[i].Contains(shape))
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region ICommonRectangles members

		/// <summary>
		/// Get the bounding rectangle for the composite shape.
		/// </summary>
		public IRectangle BoundingRectangle
		{
			get
			{
				// The rectangle is computed again from all members on every read; it is not
				// cached.
				return BoundingShape.Create(Items);
			}
		}

		#endregion
	}
}
