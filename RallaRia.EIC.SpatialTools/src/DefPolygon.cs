using System;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// Summary description for DefPolygon.
	/// </summary>
	public class DefPolygon : IPolygon, IPart
	{
		/// <summary>
		/// The Polygon Shape that is this Polygon's parent
		/// </summary>
		private DefPolygonShape _parent;

		/// <summary>
		/// ArrayList that contains the Points
		/// </summary>
		private System.Collections.ArrayList _points = new System.Collections.ArrayList();

		/// <summary>
		/// Current position of the iterator
		/// </summary>
		private int _currentIndex = -1;

		/// <summary>
		/// Constructor -- requries a parent Polygon Shape (cannot be null) 
		/// </summary>
		/// <param name="parent"></param>
		public DefPolygon(DefPolygonShape parent)
		{
			if(parent == null) throw new System.ArgumentNullException( SpatialTools.ParentShape );
			else _parent = parent;
		}
		
		/// <summary>
		/// Move the iterator back to its inital position
		/// </summary>
		public void ResetPointCursor()
		{
			_currentIndex = -1;
		}

		/// <summary>
		/// Move the iterator one position
		/// </summary>
		/// <returns></returns>
		public bool MoveToNextPoint()
		{
			_currentIndex++;
			return _currentIndex < _points.Count;
		} 

		/// <summary>
		/// Returns the current point at the iterators position
		/// </summary>
		public IPoint CurrentPoint
		{
			get
			{
				// Reading before MoveToNextPoint or after it returns false throws, as the index is
				// out of range.
				return _points[_currentIndex] as IPoint;
			}
		}

		/// <summary>
		/// Returns an empty point for the current Polygon
		/// </summary>
		/// <returns></returns>
		public IPoint NewPoint()
		{
			// New points start at 0,0 in the layer's source unit and convert to its target unit.
			BaseNumber bX = new BaseNumber(0,_parent.ShapeLayer.SourceUnitOfMeasure);
			bX.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			BaseNumber bY = new BaseNumber(0,_parent.ShapeLayer.SourceUnitOfMeasure);
			bY.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			DefPointStandAlone newPoint = new DefPointStandAlone( bX, bY );
			_points.Add(newPoint);
			// The cursor is left on the new point so CurrentPoint returns it at once.
			_currentIndex = _points.Count-1;
			return newPoint;
		}

		/// <summary>
		/// Getter for the extent of the Polygon
		/// </summary>
		public ISpatialExtent Extent
		{
			get
			{
				ISpatialExtent ext = new DefSpatialExtent();
				SpatialExtentOperator e = new SpatialExtentOperator(ext);
				// Computing the extent resets and runs the point cursor, so any iteration in
				// progress is lost.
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
	}
}
