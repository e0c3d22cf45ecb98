/*
 * A polygon part of a polygon shape that keeps its vertices in insertion order and walks them with
 * one cursor, which its own members and outside callers share. NewPoint appends a vertex with zero
 * coordinates in the layer's source unit and target unit, and moves the cursor onto it, so the
 * caller sets its coordinates afterwards. Extent resets and advances that same cursor, so reading
 * it during an iteration loses the caller's position.
 */
namespace RallaRia.SpatialII.DefaultImplementation
{
	using System;
	using System.Collections;
	using RallaRia.Exceptions;
	using RallaRia.UnitSystem;
	using RallaRia.GISGeneral.Interfaces;

	/// <summary>
	/// Default implementation of a <see cref="IPolygon"/> interface in .NET.
	/// </summary>
	public class DefPolygon : IPolygon, IPart
	{
		private DefPolygonShape _parent;
		private ArrayList _points = new ArrayList();
		/// <summary>
		/// Minus one means the cursor is before the first vertex. MoveToNextPoint must return true
		/// before CurrentPoint is read.
		/// </summary>
		private int _currentIndex = -1;

		#region Constructors
		public DefPolygon(DefPolygonShape parent)
		{
			if (parent == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.ParentShape));
			_parent = parent;
		}
		#endregion

		#region IPoint implementation

		#region IPart implementation
		public void ResetPointCursor()
		{
			_currentIndex = -1;
		}

		public bool MoveToNextPoint()
		{
			_currentIndex++;
			return _currentIndex < _points.Count;
		}

		public IPoint CurrentPoint
		{
			get
			{
				// Returns null if the stored object is not an IPoint. Reading at index -1, or
				// after MoveToNextPoint has returned false, makes the ArrayList indexer throw.
				return _points[_currentIndex] as IPoint;
			}
		}

		#endregion

		#region IPolygon Members
		public IPoint NewPoint()
		{
			// points are newly created in lineshape creator units, which are not known here.
			// must be initialized outside!
			BaseNumber _x = new BaseNumber(0.0,_parent.ShapeLayer.SourceUnitOfMeasure);
			_x.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			BaseNumber _y = new BaseNumber(0.0,_parent.ShapeLayer.SourceUnitOfMeasure);
			_y.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			DefPointStandAlone point = new DefPointStandAlone(_x,_y);
			_points.Add(point);
			_currentIndex = _points.Count - 1;
			return point;
		}

		public bool IsPointValid(IPoint point)
		{
			if(point == null)
				ExceptionManager.Throw(new ArgumentNullException("Point"));
			return SpatialLayerOperator.IsPointInPolygon(point,this);
		}

		#endregion

		public ISpatialExtent Extent
		{
			get 
			{
				// An empty polygon returns a new extent that no point has extended.
				ISpatialExtent extent = new DefSpatialExtent();
				SpatialExtentOperator op = new SpatialExtentOperator(extent);
				#region determine extent
				ResetPointCursor();
				while(MoveToNextPoint())
				{
					op.Extend(CurrentPoint);
				}
				#endregion
				return extent;
			}
		}

		#endregion

		#region polygon info

		public int Count
		{
			get {return _points.Count; }
		}
		#endregion

	}
}
