/*
 * Axis-aligned box stored as south-west and north-east corner points, each a private copy made by
 * the constructors and setters. Containment and intersection both start from the other shape's
 * bounding rectangle. Lines and polygons are then checked segment by segment against this box
 * through Engine.
 */
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;
using System;
using System.Collections;

namespace RallaRia.Spatial
{
	// Represents a rectangle on the GPS grid using WGS84 deg/rad values
    [Serializable]
	public class Rectangle : ShapeBase, IRectangle
	{
		private Point _southWest;
		private Point _northEast;
		
		public Rectangle(IPoint southWest, IPoint northEast)
		{
			_southWest = new Point(southWest);
			_northEast = new Point(northEast);
		}

		public Rectangle(IRectangle rectangle)
		{
			_southWest = new Point(rectangle.SouthWest);
			_northEast = new Point(rectangle.NorthEast);
		}

		public Rectangle(double westLongitude, double southLatitude, double eastLongitude, double northLatitude)
		{
			_southWest = new Point(westLongitude, southLatitude);
			_northEast = new Point(eastLongitude, northLatitude);
		}
		
		public virtual object Clone()
		{
			return new Rectangle(this);
		}
		
		/// <summary>
		/// Both corners shift by the same offsets, so width and height are unchanged.
		/// </summary>
		public void Move(double deltaLon, double deltaLat)
		{
			_southWest.Move(deltaLon, deltaLat);
			_northEast.Move(deltaLon, deltaLat);
		}
		
		public IPoint SouthWest
		{
			get { return _southWest; /* returning a mutable object here, but there is not much of an issue since it is pass-by-ref */ }
			set { _southWest = new Point(value); }
		}
		
		public IPoint NorthEast
		{
			get { return _northEast; /* returning a mutable object here, but there is not much of an issue since it is pass-by-ref */ }
			set { _northEast = new Point(value); }
		}
		
		/// <summary>
		/// Math.Abs keeps the width non-negative even when the corners are given in reverse order.
		/// </summary>
		public double Width { get { return Math.Abs(NorthEast.Longitude - SouthWest.Longitude); } }
	
		public double Height { get { return Math.Abs(NorthEast.Latitude - SouthWest.Latitude); } }
		
		public bool Contains(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));
		
			// Only the other shape's bounding rectangle is compared, so a line counts as contained
			// whenever its box fits, whatever its exact path.
			return Engine.RectangleContains(this, shape.BoundingRectangle);
		}
		
		public override bool Intersects(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));
		
			if (!Engine.RectanglesIntersect(this, shape.BoundingRectangle))
				return false;
			
			// For a point or a rectangle, overlapping boxes already mean the two shapes meet.
			if (shape is IPoint || shape is IRectangle)
				return true;
		
			if ((shape is ILine) || (shape is IPolygon))
			{
				ArrayList segments = new ArrayList();
				if (shape is ILine)
					Engine.LineSegments((ILine)shape, segments);
				else
					Engine.PolygonSegments((IPolygon)shape, segments);

				for (int i = 0; i < segments.Count; i++)
				{	
					// The first segment that reaches this box decides the result.
					if (Engine.SegmentIntersectsRectangle((IPoint[])segments[i], this))
						return true;
				}
			}
			else if (BaseIntersects(shape))
				return true;

			return false;
		}

		public IRectangle BoundingRectangle
		{
			get { return this; }
		}
	}
}
