/*
 * Holds a mutable longitude/latitude pair and tests it against other shapes by dispatching on
 * their type to Engine helpers, with Epsilon as the tolerance both for equal points and for lying
 * on a line.
 */
using RallaRia.EquipmentInterface;
using RallaRia.Exceptions;
using System;
using System.Collections;

namespace RallaRia.Spatial
{
	// Represents a point on the GPS grid using WGS84 deg/rad values
    [Serializable]
	public class Point : ShapeBase, IPoint
	{
		private double _lon = 0;
		private double _lat = 0;
		
		public Point(double lon, double lat)
		{
			_lon = lon;
			_lat = lat;
		}

		public Point(IPoint point)
		{
			_lon = point.Longitude;
			_lat = point.Latitude;
		}
		
		public double Longitude
		{
			get { return _lon; }
		}
	
		public double Latitude
		{
			get { return _lat; }
		}
		
		public object Clone()
		{
			return new Point(this);
		}
		
		public void Move(double deltaLon, double deltaLat)
		{
			_lon += deltaLon;
			_lat += deltaLat;
		}

		public override bool Intersects(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			
			if (shape is IPoint)
				return Engine.Identical(this, shape as IPoint);
			
			if (shape is IPart)
				return Engine.PointInPart(shape as IPart, this);
			
			// This check comes before ILine because a Polygon is also a Line, so a polygon is
			// tested by area through a Part rather than by its outline.
			if (shape is IPolygon)
				return Engine.PointInPart(new Part(shape as IPolygon), this);
			
			if (shape is IRectangle)
				return Engine.PointInRectangle(shape as IRectangle, this);
			
			if (shape is ILine)
			{
				ArrayList segments = new ArrayList();
				Engine.LineSegments(shape as ILine, segments);
				for (int i = 0; i < segments.Count; ++i)
				{
					// The point counts as on the line when its distance to some segment is below
					// Epsilon.
					if (Engine.Distance(this, (IPoint[])segments[i]) < Engine.Epsilon)
						return true;
				}
			}
			else if (BaseIntersects(shape))
				return true;
			
			return false;
		}
		
		public bool Contains(IShape shape)
		{
			if (shape == null)
				ExceptionManager.Throw(new ArgumentNullException("shape"));
			
			if (!(shape is IPoint))
				return false;
			
			IPoint point = shape as IPoint;
			return Engine.Identical(this, point);
		}

		public IRectangle BoundingRectangle
		{
			// A zero-size rectangle whose corners are copies of this point.
			get { return new Rectangle(this, this); }
		}
	}
}
