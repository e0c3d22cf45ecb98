/*
 * Keeps an ordered list of points in the inherited Items list and answers geometric queries by
 * splitting that list into consecutive segments for Engine. The bounding rectangle is built lazily
 * and stored in BaseBoundingRectangle. Each member that adds, removes, replaces or moves points
 * sets that cache to null, so the next read rebuilds it. Intersects filters by bounding boxes
 * before testing segment pairs. Contains accepts only points on the line or a line with the same
 * vertices.
 */
using System;
using System.Collections;
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;

namespace RallaRia.Spatial
{
	// Represents a line on the GPS grid using WGS84 deg/rad values
    [Serializable]
	public class Line : CollectionShapeBase, ILine
	{
		#region Constructors / Destructor
		public Line()
		{
		}
		
		/// <summary>
		/// The point objects are added in order as given, without calling Clone.
		/// </summary>
		public Line(IPoint[] points)
		{
			base.Items.Capacity = points.Length;
			for (int i = 0; i < points.Length; ++i)
			{
				base.Items.Add(points[i]);
			}
		}
		
		/// <summary>
		/// Every item is expected to be an IPoint, because the indexer and BoundingRectangle cast
		/// each item to IPoint.
		/// </summary>
		public Line(ICollection points)
		{
			base.Items.Clear();
			base.Items.AddRange(points);
		}
		
		public Line(Line line)
		{
			base.Items.Capacity = line.Count;
			for (int i = 0; i < line.Count; ++i)
			{
				base.Items.Add(line[i]);
			}
		}
		#endregion
			
		#region Methods / Properties
		public int Count
		{
			get { return base.Count; }
		}
		
		/// <summary>
		/// The setter rejects null and drops the cached box, because the replaced vertex may have
		/// defined one of its edges.
		/// </summary>
		public virtual IPoint this[int index]
		{
			get { return (IPoint)base.Items[index]; }
			set
			{
				if (value == null)
					ExceptionManager.Throw(new ArgumentNullException("value", String.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ObjectRequired, "IPoint")));
					
				base.Items[index] = value;
                BaseBoundingRectangle = null;
			}
		}
		
		public virtual void Append(IPoint point)
		{
			if (point == null)
				ExceptionManager.Throw(new ArgumentNullException("point", String.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ObjectRequired, "IPoint")));
				
			base.Items.Add(point);
            BaseBoundingRectangle = null;
		}
		
		public virtual void Insert(IPoint point, IPoint insertBefore)
		{
			if (point == null)
				ExceptionManager.Throw(new ArgumentNullException("point/insertBefore", String.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ObjectRequired, "IPoint")));
			
			// If insertBefore is not in the list, IndexOf returns -1 and ArrayList.Insert throws.
			// A null point is always rejected.
			base.Items.Insert(base.Items.IndexOf(insertBefore), point);
            BaseBoundingRectangle = null;
		}

		/// <summary>
		/// insertBefore is a position from 0 to Count, where Count appends; any other value makes
		/// ArrayList.Insert throw.
		/// </summary>
		public virtual void Insert(IPoint point, int insertBefore)
		{
			if (point == null)
				ExceptionManager.Throw(new ArgumentNullException("point", String.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ObjectRequired, "IPoint")));

			base.Items.Insert(insertBefore, point);
            BaseBoundingRectangle = null;
		}
		
		/// <summary>
		/// ArrayList.Remove drops only the first item equal to point and does nothing when none
		/// matches; the cache is cleared either way.
		/// </summary>
		public virtual void Remove(IPoint point)
		{
			if (point == null)
				ExceptionManager.Throw(new ArgumentNullException("point", String.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ObjectRequired, "IPoint")));

			base.Items.Remove(point);
            BaseBoundingRectangle = null;
		}
		
		public virtual void RemoveAt(int index)
		{
			base.Items.RemoveAt(index);
            BaseBoundingRectangle = null;
		}
		
		/// <summary>
		/// Each vertex is cloned, so moving the copy leaves this line untouched.
		/// </summary>
		public virtual object Clone()
		{
			Line result = new Line();
			for (int i = 0; i < Count; ++ i)
				result.Append((IPoint)this[i].Clone());
			
			return result;
		}

		public virtual void Move(double deltaLon, double deltaLat)
		{
			for (int i = 0; i < Count; ++i)
			{
				this[i].Move(deltaLon, deltaLat);
			}
            BaseBoundingRectangle = null;
		}
		
		// inclusion by intersection
		public override bool Intersects(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));

			// A point is handed to Point.Intersects, which measures its distance to each segment
			// of this line.
			if ((shape is IPoint) && shape.Intersects(this))
				return true;
			
			// treat all segments, one by one..
			if (shape is ILine)
			{
				if (!Engine.RectanglesIntersect(this.BoundingRectangle, shape.BoundingRectangle))
					return false;
					
				ArrayList outerSegments = new ArrayList();
				Engine.LineSegments(this, outerSegments);
				ArrayList innerSegments = new ArrayList();
				// A polygon argument contributes its closing edge as well, while a plain line does
				// not.
				if (shape is IPolygon)
					Engine.PolygonSegments((IPolygon)shape, innerSegments);
				else
					Engine.LineSegments((ILine)shape, innerSegments);

				for (int i = 0; i < outerSegments.Count; i++)
				{
					IPoint[] segment1 = (IPoint[])outerSegments[i];
					// Only segments of this line that reach the other shape's box are compared
					// against all of its segments, which skips pairs that cannot meet.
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
			
			// A point is contained when it lies within Epsilon of a segment; polygons never are.
			if ((shape is IPoint) && shape.Intersects(this))
				return true;
				
			if (shape is IPolygon)
				return false;
			
			if (shape is ILine)
			{
				ILine line = shape as ILine;
				// Vertices are compared pairwise in order within Epsilon, so the same line traced
				// in reverse, or a shorter part of it, returns false.
				if (line.Count == Count)
				{
					for (int i = 0; i < Count; ++i)
					{
						if (!Engine.Identical(this[i], line[i]))
							return false;
					}
					
					return true;
				}
			}
			
			return false;
		}

		public virtual IRectangle BoundingRectangle
		{
			get
			{
				if (BaseBoundingRectangle != null)
					return BaseBoundingRectangle;
				
				double west = 0;
				double south = 0;
				double east = 0;
				double north = 0;
				
				// An empty line yields a zero-size box at (0, 0). For example, points (1,2),
				// (3,0), (2,5) give west 1, east 3, south 0, north 5. The first point sets all
				// four bounds, the second raises east to 3 and lowers south to 0, and the third
				// raises north to 5.
				if (base.Items.Count > 0)
				{
					IPoint point = (IPoint)base.Items[0];
					east = west = point.Longitude;
					north = south = point.Latitude;
				}

				if (base.Items.Count > 1)
				{
					IPoint point = (IPoint)base.Items[1];
					Engine.AdjustRange(ref west, ref east, point.Longitude);
					Engine.AdjustRange(ref south, ref north, point.Latitude);
				}
				
				for (int i = 2; i < base.Items.Count; i++)
				{
					IPoint point = (IPoint)base.Items[i];
					Engine.AdjustRange(ref west, ref east, point.Longitude);
					Engine.AdjustRange(ref south, ref north, point.Latitude);
				}
				
				return BaseBoundingRectangle = new Rectangle(west, south, east, north);
			}
		}
		#endregion
	}
}
