using System;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// Summary description for DefLine.
	/// </summary>
	public class DefLine : ILine, IPart
	{
		/// <summary>
		/// The LineShape that is the parent of this line
		/// </summary>
		private DefLineShape _parent;

		/// <summary>
		/// The ArrayList that contains the points of this line
		/// </summary>
		private System.Collections.ArrayList _points = new System.Collections.ArrayList();
	
		/// <summary>
		/// Position of the point iterator
		/// </summary>
		private int _currentIndex = -1;

		/// <summary>
		/// Constructor -- requires a parent LineShape (cannot be null)
		/// </summary>
		/// <param name="parent"></param>
		public DefLine(DefLineShape parent)
		{
			if(parent == null) throw new System.ArgumentNullException( SpatialTools.ParentShape );
			else _parent = parent;
		}
		
		/// <summary>
		/// Move the point iterator back to its intial state
		/// </summary>
		public void ResetPointCursor()
		{
			_currentIndex = -1;
		}

		/// <summary>
		/// Move the point iterator one position
		/// </summary>
		/// <returns></returns>
		public bool MoveToNextPoint()
		{
			_currentIndex++;
			return _currentIndex < _points.Count;
		} 

		/// <summary>
		/// Getter for the point the iterator is currently positioned at
		/// </summary>
		public IPoint CurrentPoint
		{
			get
			{
				DefPointStandAlone p =(DefPointStandAlone) _points[_currentIndex];
				return p;
			}
		}

		/// <summary>
		/// Returns a new empty point
		/// </summary>
		/// <returns></returns>
		public IPoint NewPoint()
		{
			BaseNumber bX = new BaseNumber(0,_parent.ShapeLayer.SourceUnitOfMeasure);
			bX.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			BaseNumber bY = new BaseNumber(0,_parent.ShapeLayer.SourceUnitOfMeasure);
			bY.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			DefPointStandAlone newPoint = new DefPointStandAlone( bX, bY );
			_points.Add(newPoint);
			_currentIndex = _points.Count-1;
			return newPoint;
		}


		/// <summary>
		/// Checks to see if a point is on this line
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public bool IsPointValid(IPoint point)
		{
			if(point == null) throw new System.ArgumentNullException("point");
			
			// assume area is invalid
			bool bPoint = false;
			
			// Get x and y for point
			// Don't care if it is closed or not
			BaseNumber bnPointX = point.X;
			BaseNumber bnPointY = point.Y;

			// Go to first point
			ResetPointCursor();			
			// Each segment between consecutive points is tested until one holds the point.
			if(MoveToNextPoint())
			{
				// convert units
				RallaRia.UnitSystem.UnitOfMeasure target = CurrentPoint.X.TargetUnitOfMeasure;
				BaseNumber bx1 = CurrentPoint.X;
				// The line's own target unit is forced onto the tested point too, so all
				// comparisons use one unit.
				bx1.TargetUnitOfMeasure = target;
				BaseNumber by1 = CurrentPoint.Y;
				by1.TargetUnitOfMeasure = target;
				bnPointX.TargetUnitOfMeasure = target;
				bnPointY.TargetUnitOfMeasure = target;
				BaseNumber bx2 = bx1;
				BaseNumber by2 = by1;
				do
				{
					if(MoveToNextPoint())
					{
						bx2 = CurrentPoint.X;
						bx2.TargetUnitOfMeasure = target;
						by2 = CurrentPoint.Y;
						by2.TargetUnitOfMeasure = target;
					}
					BaseNumber max = (by1 > by2) ? by1 : by2;
					BaseNumber min = (by1 < by2) ? by1 : by2;
					BaseNumber xmax = (bx1 > bx2) ? bx1 : bx2;
					BaseNumber xmin = (bx1 < bx2) ? bx1 : bx2;
					// segment is a single point (a line of one point)
					if(bx1 == bx2 && by1 == by2)
					{
						bPoint = (bx1.TargetValue == bnPointX.TargetValue && by2.TargetValue == bnPointY.TargetValue);
					}
					else if(by1 == by2)
					{
						bPoint = (bnPointY.TargetValue == by2.TargetValue && 
							(bnPointX.TargetValue >= xmin.TargetValue && bnPointX.TargetValue <= xmax.TargetValue));
					}
					else
					{
						// Example: from (0,0) to (2,4) the slope is 2 and the intercept 0, so (1,2) is
						// on the line.
						double slope = (by2.TargetValue - by1.TargetValue) / (bx2.TargetValue - bx1.TargetValue);
						double y_intercept = by1.TargetValue - slope*bx1.TargetValue;
					
						if(bnPointY <= max && bnPointY >= min)
						{
							if(xmax >= bnPointX || xmin >= bnPointX )
							{
								// The comparison is exact equality of doubles, with no tolerance.
								bPoint = (bnPointY.TargetValue == slope*bnPointX.TargetValue + y_intercept);
							}

						}
					}
					// the next segment starts where this one ends
					bx1 = bx2;
					by1 = by2;
				} while(!bPoint && _currentIndex < _points.Count - 1);
			}
			return bPoint;
		}

		/// <summary>
		/// Getter for the extent of the line
		/// </summary>
		public ISpatialExtent Extent
		{
			get
			{
				ISpatialExtent ext = new DefSpatialExtent();
				SpatialExtentOperator e = new SpatialExtentOperator(ext);
				ResetPointCursor();
				while(MoveToNextPoint())
				{
					e.Extend( CurrentPoint );
				}
				return ext;
			}
		}

		/// <summary>
		/// Getter for the point count
		/// </summary>
		public int Count
		{
			get
			{
				return _points.Count;
			}
		}

		/// <summary>
		/// Generates a WKB representation of the line (not including the Z)
		/// </summary>
		/// <returns></returns>
		public byte[] GetAsWKBLine()
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms,System.Text.Encoding.ASCII);

			// Byte order marker 1 means little endian, which matches BinaryWriter's output.
			bw.Write((byte)1);			       //Wkb rep type

			// Geometry type 2 is LineString, followed by the point count and then the x,y doubles.
			bw.Write(2); //Line Code
			bw.Write(this.Count);		       //Num of points
			this.ResetPointCursor();
			while(this.MoveToNextPoint())   //For each point write the x,y
			{
				bw.Write(this.CurrentPoint.X.TargetValue);
				bw.Write(this.CurrentPoint.Y.TargetValue);
			}

			// GetBuffer returns the whole internal buffer, so only the first Length bytes are
			// copied.
			byte[] retVal = new byte[ms.Length];
			Array.Copy(ms.GetBuffer(),retVal,retVal.Length);
			bw.Close();
			return retVal;
		}
	}
}
