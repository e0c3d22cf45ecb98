/*
 * Provides the shared fallbacks that shape classes use for composite and complex shapes: each
 * child is passed back to the subclass's own Intersects or Contains, so the subclass's type
 * dispatch handles every element. CollectionShapeBase also holds the bounding-rectangle cache,
 * which point-list shapes fill on demand and clear when their points change.
 */
using RallaRia.Collections;
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;
using System;

namespace RallaRia.Spatial
{
	// a base class for a shape
    [Serializable]
	public abstract class ShapeBase
	{
		public abstract bool Intersects(IShape shape);

		#region Implementation
		// base checking
		protected bool BaseIntersects(IShape shape)
		{
			// One child meeting this shape is enough. Shapes that are neither composite nor
			// complex return false, which leaves the result to the caller.
			if (shape is ICompositeShape)
			{
				ICompositeShape composite = shape as ICompositeShape;
				for (int i = 0; i < composite.Count; ++i)
				{
					if (Intersects(composite[i]))
						return true;
				}
			}
			else if (shape is IComplexShape)
			{
				IComplexShape complex = shape as IComplexShape;
				for (int i = 0; i < complex.Count; ++i)
				{
					if (Intersects(complex[i]))
						return true;
				}
			}
			
			return false;
		}
		#endregion
	}
	
	// base class for a collection of points
	public abstract class CollectionShapeBase : IndexedCollectionBase
	{
		private Rectangle _boundingRectangle = null;
		
		public abstract bool Intersects(IShape shape);
		public abstract bool Contains(IShape shape);
		
		#region Implementation
		// base checking
		protected bool BaseIntersects(IShape shape)
		{
			if (shape is ICompositeShape)
			{
				ICompositeShape composite = shape as ICompositeShape;
				for (int i = 0; i < composite.Count; ++i)
				{
					if (Intersects(composite[i]))
						return true;
				}
			}
			else if (shape is IComplexShape)
			{
				IComplexShape complex = shape as IComplexShape;
				for (int i = 0; i < complex.Count; ++i)
				{
					if (Intersects(complex[i]))
						return true;
				}
			}

			return false;
		}
		
		// base checking
		protected bool BaseContains(IShape shape)
		{
			// Every child must be contained, so an empty composite or complex shape yields true.
			if (shape is ICompositeShape)
			{
				ICompositeShape composite = shape as ICompositeShape;
				for (int i = 0; i < composite.Count; ++i)
				{
					if (!Contains(composite[i]))
						return false;
				}
				
				return true;
			}
			else if (shape is IComplexShape)
			{
				IComplexShape complex = shape as IComplexShape;
				for (int i = 0; i < complex.Count; ++i)
				{
					if (!Contains(complex[i]))
						return false;
				}

				return true;
			}
				
			return false;
		}

		/// <summary>
		/// Null means not yet computed; subclasses set it to null after each change to their
		/// points.
		/// </summary>
		protected Rectangle BaseBoundingRectangle
		{
			get { return _boundingRectangle; }
			set { _boundingRectangle = value; }
		}
		#endregion
	}
}
