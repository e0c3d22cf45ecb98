using RallaRia.Collections;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface;
using System;
using System.Collections;
using System.Diagnostics;

namespace RallaRia.Spatial
{
	// supporting methods for basic spatial computation
	internal class Engine
	{
        // minimum unit of measure for comparisons
		public const double Epsilon = 0.0000001;
		
		#region Utility methods
		// identical points
		internal static bool Identical(IPoint point1, IPoint point2)
		{
			// Points count as the same when their planar distance is below Epsilon, so two points
			// 0.00000005 apart in both axes (distance about 0.00000007) are identical.
			return Distance(point1, point2) < Epsilon;
		}
		
		// orthogonal vectors
		internal static bool Orthogonal(IPoint[] vector1, IPoint[] vector2)
		{
			double deltaX2 = vector2[1].Longitude - vector2[0].Longitude;
			double deltaX1 = vector1[1].Longitude - vector1[0].Longitude;
			
			double deltaY2 = vector2[1].Latitude - vector2[0].Latitude;
			double deltaY1 = vector1[1].Latitude - vector1[0].Latitude;
			
			// The absolute dot product is compared; the threshold is Epsilon squared because the
			// product is in squared units.
			return Math.Abs(deltaX2 * deltaX1 + deltaY2 * deltaY1) < Math.Pow(Epsilon, 2);
		}
		
		// collinear vectors
		internal static bool Collinear(IPoint[] vector1, IPoint[] vector2)
		{
			double deltaY2 = vector2[0].Latitude - vector2[1].Latitude;
			double deltaX2 = vector2[1].Longitude - vector2[0].Longitude;
			
			double deltaX1 = vector1[1].Longitude - vector1[0].Longitude;
			double deltaY1 = vector1[1].Latitude - vector1[0].Latitude;
			
			// This is the cross product of the two direction vectors, with deltaY2 already
			// negated; it is zero when they are parallel. Example: (1,2) and (2,4) give -4 + 4 =
			// 0.
			return Math.Abs(deltaY2 * deltaX1 + deltaX2 * deltaY1) < Math.Pow(Epsilon, 2);
		}
		#endregion
		
		#region Distances
		// distance between points
		internal static double Distance(IPoint point1, IPoint point2)
		{
			return Math.Sqrt(Math.Pow(point1.Longitude - point2.Longitude, 2) + Math.Pow(point1.Latitude - point2.Latitude, 2));
		}
		
		// distance between point and segment
		internal static double Distance(IPoint point, IPoint[] segment)
		{
			// Basic framework : end points of the given segment
			double deltaX1 = segment[0].Longitude;
			double deltaY1 = segment[0].Latitude;
			
			double deltaX2 = segment[1].Longitude; 
			double deltaY2 = segment[1].Latitude;
			
			double cpx = point.Longitude;
			double cpy = point.Latitude;
			
			#region Identical extremities in segment
			// If the segment is a dot
			if (Identical(segment[1], segment[0]))
				// distance between point and dot
				return Distance(point, new Point((deltaX1+deltaX2)/2,(deltaY1+deltaY2)/2));
			#endregion
				
			#region Distance computation
			// general case:
			// Check if the (MP) perp (D) could intersect the given segment area: the foot of the
			// perpendicular falls within the segment when both endpoint angles are not obtuse.
			if (((cpx - deltaX1) * (deltaX2 - deltaX1) + (cpy - deltaY1) * (deltaY2 - deltaY1) >= 0) && ((cpx - deltaX2) * (deltaX1 - deltaX2) + (cpy - deltaY2) * (deltaY1 - deltaY2) >= 0))
				// If so, minimal distance is equal to the heigth of the triangle 
				// <p1,p2,p3> with p1 the point, p2 and p3 the extremities of the
				// given segment;
				// <p1,p2,p3> = <p1,p4,p3> + <p4,p3,p2> with p4 = perpendicular projection of p1 on D
				// and <p1,p2,p3> = 0.5 * P2p3*P4p1 + 0.5 * P2p3*P1p4 equation of areas.
				return (Math.Abs((deltaX2-deltaX1) * (deltaY1 - cpy) - (deltaY2 - deltaY1) * (deltaX1 - cpx)) / Math.Sqrt(Math.Pow(deltaX2 - deltaX1 ,2) + Math.Pow(deltaY2-deltaY1,2)));
			else 
			{
				//else Minimal distance will be the min distance between point and the segment extremities
				double m1 = Distance(point, segment[0]);
				// When the foot falls outside the segment, the nearest point is whichever endpoint
				// is closer.
				double m2 = Distance(point, segment[1]);
				return Math.Min(m1, m2);
			}
			#endregion
		}
		#endregion
		
		/// <summary>
		/// The early return after lowering min means one value can widen only one side. This holds
		/// only while min &lt;= max, which every caller sets up by seeding both from the same first
		/// value.
		/// </summary>
		internal static void AdjustRange(ref double min, ref double max, double value)
		{
			if (value < min)
			{
				min = value;
				return;
			}
			
			if (value > max)
				max = value;
		}
		
		#region Rectangle
		// intersection of two rectangles
		internal static IRectangle RectanglesIntersection(IRectangle rectangle1, IRectangle rectangle2)
		{
			double west1 = rectangle1.SouthWest.Longitude;
			double south1 = rectangle1.SouthWest.Latitude;
			double east1 = rectangle1.NorthEast.Longitude;
			double north1 = rectangle1.NorthEast.Latitude;
			double west2 = rectangle2.SouthWest.Longitude;
			double south2 = rectangle2.SouthWest.Latitude;
			double east2 = rectangle2.NorthEast.Longitude;
			double north2 = rectangle2.NorthEast.Latitude;

			double west = Math.Max(west1, west2);
			double east = Math.Min(east1, east2);
			double south = Math.Max(south1, south2);
			double north = Math.Min(north1, north2);

			// Rectangles that only touch along an edge or at a corner still produce a rectangle
			// here, one of zero width or height.
			if ((west <= east) && (south <= north))
				return new Rectangle(west, south, east, north);

			return null;
        }
        
		// segments intersection
		internal static bool SegmentsIntersect(IPoint[] segment1, IPoint[] segment2)
		{
			// Any non-null crossing point counts, including the representative point returned for
			// collinear overlaps.
			return !(SegmentsIntersection(segment1, segment2) == null);
		}
		
		// segments intersection
		internal static IPoint SegmentsIntersection(IPoint[] segment1, IPoint[] segment2)
		{
			// Default result, no intersection
			// first filter, check bounding boxes to limit computation cost
			if (!RectanglesIntersect(new Line(segment1).BoundingRectangle, new Line(segment2).BoundingRectangle))
				return null;
			
			// Define the given segments :
			// end points of the fisrt segment
			double delx1 = segment1[0].Longitude; double dely1 = segment1[0].Latitude;
			double delx2 = segment1[1].Longitude; double dely2 = segment1[1].Latitude;
			// bounds of the first segment
			double ymax1 = Math.Max(dely1, dely2);
			double ymin1 = Math.Min(dely1, dely2);
			
			// end points of the second segment
			double mlgx1 = segment2[0].Longitude; double mlgy1 = segment2[0].Latitude;
			double mlgx2 = segment2[1].Longitude; double mlgy2 = segment2[1].Latitude;
			// bounds of the second segment
			double ymax2 = Math.Max(mlgy1, mlgy2);
			double ymin2 = Math.Min(mlgy1, mlgy2);
			// general case :  
			
			// compute the difference between absolutes for all axis between extremities 
			double dY1 = Math.Abs(delx1 - delx2); double dY2 = Math.Abs(mlgx1 - mlgx2);
			// A near-vertical segment would make the slope divide by about zero, so vertical
			// segments are handled before the line equations are built.
			if ((dY1 < Epsilon) || (dY2 < Epsilon))
			{
				// the segments are collinear when delx1 == delx2 == mlgx1 == mlgx2.
				if ((dY1 < Epsilon) && (dY2 < Epsilon) && (Math.Abs(delx1 - mlgx2) < Epsilon))
				{
					// Lets check ordinate projections to see
					// if segments overlap 
					if ((ymin1 <= ymin2) && (ymin2 <= ymax1))
						return new Point(mlgx2, ymin2);
					// For two vertical segments on the same longitude, the first endpoint of the
					// second segment that lies within the first segment's latitude range is
					// returned.
					if ((ymin1 <= ymax2) && (ymax2 <= ymax1))
						return new Point(mlgx2, ymax2);
	
					// This fallback is reached even when the latitude ranges do not overlap. In
					// that case the earlier bounding-box filter has already returned null, because
					// disjoint ranges on the same longitude give boxes that do not intersect.
					return new Point(delx1, ymin1);
				}

				// Otherwise
				if (dY1 < Epsilon)																// One of the given segments is colinear with the regional meridian
				{
					// The second segment's line is evaluated at the vertical segment's longitude.
					// The crossing counts only if that latitude falls within the vertical
					// segment's range.
					double yb1 = (mlgy2 - mlgy1) / (mlgx2 - mlgx1) * delx1 + (mlgy1 * mlgx2 - mlgx1 * mlgy2) / (mlgx2 - mlgx1);
					if ((ymin1 <= yb1) && (yb1 <= ymax1))
						// Negociate result assigned 		
						return new Point(delx1, yb1);
					return null;
				}
				else																			// the second one is colinear with the regional meridian
				{
					double yb2 = (dely2 - dely1) / (delx2 - delx1) * mlgx2 + (dely1 * delx2 - delx1 * dely2) / (delx2 - delx1);
					if ((ymin2 <= yb2) && (yb2 <= ymax2))
						// Negociate result assigned
						return new Point(mlgx2, yb2);
					return null;
				}
			}

			// Otherwise,  
			// Lets compute equation of the first segment 
			double meanSlope1 = (dely2 - dely1) / (delx2 - delx1); 
			// The intercept is written in endpoint form. It is equivalent to dely1 - slope * delx1
			// but does not need the slope first.
			double intercept1 = (dely1 * delx2 - delx1 * dely2) / (delx2 - delx1);

			// Lets compute equation of the second one 
			double meanSlope2 = (mlgy2 - mlgy1) / (mlgx2 - mlgx1); 
			double intercept2 = (mlgy1 * mlgx2 - mlgx1 * mlgy2) / (mlgx2 - mlgx1);

			// Parallel lines would make the slope difference below zero or near zero, so
			// collinearity is tested before solving the linear system.
			if (Collinear(segment1, segment2))
			{
				// Search for possible overlapping by 
				// taking the middle of the two upper abscissa as x calue

				// collinear case means that we should have equal intercept. !!
				double xmax1 = Math.Max(delx1, delx2); double xmin1 = Math.Min(delx1, delx2);
				double xmax2 = Math.Max(mlgx1, mlgx2); double xmin2 = Math.Min(mlgx1, mlgx2);
				// xcom is the midpoint of the shared longitude range. The two lines are compared
				// there, and if they agree the segments overlap and that point is returned.
				double xcom = (Math.Max(xmin1, xmin2) + Math.Min(xmax1, xmax2)) / 2;
				double yseg1cf = meanSlope1 * xcom + intercept1;
				double yseg2cf = meanSlope2 * xcom + intercept2;

				// If overlapping, return the common point
				if (Math.Abs(yseg1cf - yseg2cf) < Epsilon)
					return new Point(xcom, yseg1cf);
				return null;
			}

			// Otherwise
				 
			// compute intersection point as the solution of linear system
			double intersectionX = (intercept2 - intercept1) / (meanSlope1 - meanSlope2);
			// Example: y = x and y = -x + 2 give x = (2 - 0) / (1 + 1) = 1, y = 1.
			double intersectionY = meanSlope1 * intersectionX + intercept1;

			// look up point in bounding box of segment1 and segment2
			// to check if intersection point is relevant or not
			IPoint result = new Point(intersectionX, intersectionY);
				
			// Check whether the given point is inside the bounding box of the first segment
			// and the second one ...
			if (((PointInRectangle(new Line(segment1).BoundingRectangle, result)) && PointInRectangle(new Line(segment2).BoundingRectangle, result)))
				return result;
			
			// otherwise, no intersection
			return null;
		}
		
		internal static bool RectangleContains(IRectangle rectangle1, IRectangle rectangle2)
		{
			double west1 = rectangle1.SouthWest.Longitude;
			double south1 = rectangle1.SouthWest.Latitude;
			double east1 = rectangle1.NorthEast.Longitude;
			double north1 = rectangle1.NorthEast.Latitude;
			double west2 = rectangle2.SouthWest.Longitude;
			double south2 = rectangle2.SouthWest.Latitude;
			double east2 = rectangle2.NorthEast.Longitude;
			double north2 = rectangle2.NorthEast.Latitude;

			// Containment includes the edges, so a rectangle contains itself.
			return
				((west1 <= west2) && (east2 <= east1) && 
				(south1 <= south2) && (north2 <= north1));
		}
		
		// intersection between two rectangles
		internal static bool RectanglesIntersect(IRectangle rectangle1, IRectangle rectangle2)
		{
			return !(RectanglesIntersection(rectangle1, rectangle2) == null);
		}

		// obtains a bounding area for an enumeration of shapes
		internal static Rectangle GetBoundingRectangle(ICollection shapes)
		{
			// An empty collection leaves all four bounds at zero, which gives a degenerate
			// rectangle at (0,0).
			bool first = true;

			double north = 0;
			double east = 0;
			double south = 0;
			double west = 0;
			
			Rectangle rect;
			foreach (IShape shape in shapes)
			{
				rect = new Rectangle(shape.BoundingRectangle);
				if (first)
				{
					north = rect.NorthEast.Latitude;
					east = rect.NorthEast.Longitude;
					south = rect.SouthWest.Latitude;
					west = rect.SouthWest.Longitude;
					first = false;
				}
				else
				{
					// All four corners of each shape's box are fed in so that the running range
					// grows over every shape.
					AdjustRange(ref south, ref north, rect.NorthEast.Latitude);
					AdjustRange(ref south, ref north, rect.SouthWest.Latitude);
					AdjustRange(ref west, ref east, rect.SouthWest.Longitude);
					AdjustRange(ref west, ref east, rect.NorthEast.Longitude);
				}
			}

			// create the bounding rectangle
			return new Rectangle(west, south, east, north);
		}
		#endregion
		
		#region Shape

		// inclusion of a point in a rectangle
		internal static bool PointInRectangle(IRectangle rectangle, IPoint point)
		{
			return ((point.Longitude >= rectangle.SouthWest.Longitude) &&
				(point.Longitude <= rectangle.NorthEast.Longitude) &&
				(point.Latitude >= rectangle.SouthWest.Latitude) &&
				(point.Latitude <= rectangle.NorthEast.Latitude));
		}

		// inclusion in polygon
		internal static bool RectangleInPolygon(IPolygon polygon, IRectangle rectangle)
		{
			// first filter, check bounding box
			if (!RectangleContains(polygon.BoundingRectangle, rectangle))
				return false;

			// then compute segments
			ArrayList segments = new ArrayList();
			PolygonSegments(polygon, segments);

			// Once the box check passes, the rectangle counts as inside only if no edge of the
			// polygon touches it and one of its corners lies inside the polygon.
			for (int i = 0; i < segments.Count; i++)
			{
				if (SegmentIntersectsRectangle((IPoint[])segments[i], rectangle))
					return false;
			}

			return PointInSegments(segments, rectangle.SouthWest);
		}

		// parity test of a point against a closed set of segments
		private static bool PointInSegments(ArrayList segments, IPoint point)
		{
			bool inside = false;
			foreach (IPoint[] segment in segments)
			{
				double ymax = Math.Max(segment[0].Latitude, segment[1].Latitude);
				double ymin = Math.Min(segment[0].Latitude, segment[1].Latitude);
				if ((point.Latitude <= ymax) && (point.Latitude > ymin) &&
					((segment[0].Longitude - segment[1].Longitude) * (point.Latitude - segment[1].Latitude) / (segment[0].Latitude - segment[1].Latitude) + segment[1].Longitude >= point.Longitude))
					inside = !inside;
			}
			return inside;
		}
		
		// inclusion of a segment in a rectangle
		internal static bool SegmentIntersectsRectangle(IPoint[] segment, IRectangle rectangle)
		{
			return SegmentIntersectsRectangle(segment, rectangle, true);
		}
	
		// inclusion of a segment in a rectangle
		internal static bool SegmentIntersectsRectangle(IPoint[] segment, IRectangle rectangle, bool fullCheck)
		{
			// check bounding boxes
			if (fullCheck && (!RectanglesIntersect(rectangle, new Line(segment).BoundingRectangle)) )
				return false;

			// check if any point of segment is in rectangle
			if (fullCheck)
			{
				// An endpoint inside the rectangle is enough. The checks below only apply when
				// both endpoints lie outside.
				if (PointInRectangle(rectangle, segment[0]) || PointInRectangle(rectangle, segment[1]))
					return true;
			}
			
			double xComp;
			double delx1 = segment[0].Longitude; double dely1 = segment[0].Latitude;
			double delx2 = segment[1].Longitude; double dely2 = segment[1].Latitude;
			// bounds of the given rectangle :
			double ymincp = rectangle.SouthWest.Longitude;double xmincp = rectangle.SouthWest.Latitude;
			double ymaxcp = rectangle.NorthEast.Longitude;double xmaxcp = rectangle.NorthEast.Latitude;
			
			// Check vertical special case
			// Test denivelee segment (1; L1)
			if (Math.Abs(delx1 - delx2) < Epsilon)
			{
				// Test overlay
				double ymax = Math.Max(dely1, dely2);
				double ymin = Math.Min(dely1, dely2);

				if (ymax < xmincp)
					return false;
				if (ymin > xmaxcp)
					return false;

				return true;
			}

			// General case
			// Test intersection with BoundingBox sides

			// compute segment parameters
			double meanSlope = (dely2 - dely1) / (delx2 - delx1); 
			double intercept = (dely1 * delx2 - delx1 * dely2) / (delx2 - delx1);
			
			// check left side first
			xComp = Math.Max((xmaxcp - intercept) / meanSlope, (xmincp - intercept) / meanSlope);
			if (ymincp > xComp)
				return false;
			
			// then right side
			xComp = Math.Min((xmaxcp - intercept) / meanSlope, (xmincp - intercept) / meanSlope);
			if (ymaxcp < xComp)
				return false;
			
			return true;
		}

		// inclusion of a point inside a part
		internal static bool PointInPart(IPart part, IPoint point)
		{
			// check bounding rectangle.
			if (!part.BoundingRectangle.Contains(point))
				return false;
			
			// then compute segments
			ArrayList segments = new ArrayList();
			// Exclusion rings are added to the same segment list. A point inside an exclusion
			// crosses an extra edge and so tests as outside.
			PolygonSegments(part, segments);
			
			foreach (IPolygon polygon in part.Exclusions)
			{
				PolygonSegments(polygon, segments);
			}
			
			// Segment separation
			bool inside = false;
			for (int i = 0; i < segments.Count; i++)
			{
				IPoint[] segment = (IPoint[])segments[i];
				double partx1 = segment[0].Longitude;
				double party1 = segment[0].Latitude;
				double partx2 = segment[1].Longitude;
				double party2 = segment[1].Latitude;
				double ymax = Math.Max(party1, party2);
				double ymin = Math.Min(party1, party2);
				double cpx = point.Longitude;
				double cpy = point.Latitude;
				// The half-open range (ymin, ymax] stops a vertex shared by two edges from being
				// counted twice. Horizontal edges never pass this test.
				if ((cpy <= ymax) && (cpy > ymin))
				{
					if ((partx1 >= cpx) || (partx2 >= cpx))
					{
						// This is the longitude where the edge crosses the point's latitude. Each
						// crossing to the east flips the parity: an odd count means inside.
						if ((((partx1 - partx2) * (cpy - party2)) / (party1 - party2) + partx2) >= cpx)
							inside = !inside;
					}
				}
			}
			
			return inside;
		}
		
		// line segments
		public static void LineSegments(ILine line, ArrayList segments)
		{
			// Fewer than two points give no segments. Debug builds assert on this, and release
			// builds return quietly.
			Debug.Assert(line.Count > 1);
			if (line.Count < 2)
				return;

			if (line.Count == 2)
			{
				segments.Add(new IPoint[] { line[0], line[1] });
				return;
			}
			
			// n points give n - 1 segments, and each segment shares its IPoint references with the
			// line.
			for (int i = 1; i < line.Count; ++i)	
				segments.Add(new IPoint[] { line[i - 1], line[i] });
		}
		
		public static void PolygonSegments(IPolygon polygon, ArrayList segments)
		{
			LineSegments(polygon, segments);
			
			// This closes the ring from the last vertex back to the first. With exactly two
			// points, the same pair appears twice, once in each direction.
			if (polygon.Count >= 2)
				segments.Add(new IPoint[] { polygon[polygon.Count - 1], polygon[0] });
		}
		#endregion
		
		#region Circle
		// circle inclusion
		public static bool CircleIntersectsSegment(IPoint point, double radius, IPoint[] segment)
		{
			// The comparison is strict, so a segment exactly at radius distance does not
			// intersect.
			return Distance(point, segment) < radius;
		}
		
		// circle rectangle inclusion
		public static bool CircleIntersectsRectangle(IPoint point, double radius, IRectangle rectangle)
		{
			// Check bounding box
			if (!RectanglesIntersect(rectangle, new Rectangle(point.Longitude - radius, point.Latitude - radius, point.Longitude + radius, point.Latitude + radius)))
				return false;
			
			// A rectangle fully inside the circle can still fail this test: only the centre being
			// inside the rectangle, or an edge coming within the radius, counts.
			bool intersect = false;
			
			// If center in rectangle
			if (PointInRectangle(rectangle, point))
				intersect = true;
			else
			{
				// Define Bounding rectangle sides
				double ymincp = rectangle.SouthWest.Longitude;
				double xmincp = rectangle.SouthWest.Latitude;
				double ymaxcp = rectangle.NorthEast.Longitude;
				double xmaxcp = rectangle.NorthEast.Latitude;
				
				// Buid segments
				IPoint[][] rectSeg = new IPoint[4][];
				// These are the four sides, in the order west, north, east, south.
				rectSeg[0] = new IPoint[] {new Point(ymincp, xmincp), new Point(ymincp, xmaxcp)};
				rectSeg[1] = new IPoint[] {new Point(ymincp, xmaxcp), new Point(ymaxcp, xmaxcp)};
				rectSeg[2] = new IPoint[] {new Point(ymaxcp, xmaxcp), new Point(ymaxcp, xmincp)};
				rectSeg[3] = new IPoint[] {new Point(ymaxcp, xmincp), new Point(ymincp, xmincp)};
				
				for (int i = 0; (i < rectSeg.Length) && !intersect; ++i)
					intersect = CircleIntersectsSegment(point, radius, rectSeg[i]);
			}
			
			return intersect;
		}
		#endregion
	}
}
