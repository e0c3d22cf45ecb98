/*
 * Extends Line with a closed outline: wherever segments are built through PolygonSegments, the
 * edge from the last vertex back to the first is included. Intersects follows Line.Intersects, but
 * includes that closing edge on this side. Contains combines point-in-polygon tests on the
 * vertices with a check that no edges cross. Composite or complex shapes fall back to the base
 * helpers, which test each child in turn.
 */
using System;
using System.Collections;
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;

namespace RallaRia.Spatial
{
	// Represents a polygon on the GPS grid using WGS84 deg/rad values
    [Serializable]
	public class Polygon : Line, IPolygon
	{
		#region Constructors / Destructor
		public Polygon()
		{
		}
		
		public Polygon(IPoint[] points)
		{
			base.Items.Capacity = points.Length;
			for (int i = 0; i < points.Length; ++i)
			{
				base.Items.Add(points[i]);
			}
		}
		
		public Polygon(ICollection points)
		{
			base.Items.Clear();
			base.Items.AddRange(points);
		}
		
		public Polygon(IPolygon polygon)
		{
			base.Items.Capacity = polygon.Count;
			for (int i = 0; i < polygon.Count; ++i)
			{
				base.Items.Add(polygon[i]);
			}
		}
		
		#endregion
		
		#region Methods
		public virtual IComplexShape Union(IPolygon polygon)
		{
			ExceptionManager.Throw(new NotImplementedException());
			return null;
		}
		
		public virtual IComplexShape Intersection(IPolygon polygon)
		{
			ExceptionManager.Throw(new NotImplementedException());
			return null;
		}
		
		public virtual IComplexShape SymmetricDifference(IPolygon polygon)
		{
			ExceptionManager.Throw(new NotImplementedException());
			return null;
		}
		
		public override object Clone()
		{
			// Builds a Polygon rather than a Line, so the copy keeps the closed outline; each
			// vertex is cloned.
			Polygon result = new Polygon();
			for (int i = 0; i < Count; ++ i)
				result.Append((IPoint)this[i].Clone());
			return result;
		}
		
		// inclusion by intersection
		public override bool Intersects(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));

			if ((shape is IPoint) && shape.Intersects(this))
				return true;
			
			// treat all segments, one by one..
			if (shape is ILine)
			{
				if (!Engine.RectanglesIntersect(this.BoundingRectangle, shape.BoundingRectangle))
					return false;
					
				ArrayList outerSegments = new ArrayList();
				// Unlike Line, the segments on this side include the closing edge, so a shape that
				// crosses only that edge is still found.
				Engine.PolygonSegments(this, outerSegments);
				ArrayList innerSegments = new ArrayList();
				if (shape is IPolygon)
					Engine.PolygonSegments((IPolygon)shape, innerSegments);
				else
					Engine.LineSegments((ILine)shape, innerSegments);

				for (int i = 0; i < outerSegments.Count; i++)
				{
					IPoint[] segment1 = (IPoint[])outerSegments[i];
					if (Engine.SegmentIntersectsRectangle(segment1, shape.BoundingRectangle))
					{
						// check for intersection of all segments
						for (int j = 0; j < innerSegments.Count; j++)
						{
							IPoint[] segment2 = (IPoint[])innerSegments[j];
							if (Engine.SegmentsIntersect(segment1, segment2))
								return true;
						}
					}
				}
		
				return false;
			}
			else if (shape is IRectangle)
				return shape.Intersects(this);
			else if (BaseIntersects(shape))
				return true;

			return false;
		}
		
		// inclusion by coverage of bounding geometry
		public override bool Contains(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));

			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			
			if ((shape is IPoint) && shape.Intersects(this))
				return true;
				
			if (shape is ILine)
			{
				if (!Engine.RectanglesIntersect(this.BoundingRectangle, shape.BoundingRectangle))
					return false;

				ILine geom = shape as ILine;
				// Every vertex of the line must lie inside this polygon; the first vertex outside
				// ends the test.
				for (int i = 0; i < geom.Count; i++)
				{
					if (!geom[i].Intersects(this))
						return false;
				}

				// With all vertices inside, the line is contained only if none of its segments
				// crosses or touches an edge of this polygon.
				return !Intersects(shape);
			}
			else if (BaseContains(shape))
				return true;

			// Reached when the shape is neither a line nor a composite or complex shape whose
			// children are all contained.
			return false;
		}
				
		#endregion
	}
}
