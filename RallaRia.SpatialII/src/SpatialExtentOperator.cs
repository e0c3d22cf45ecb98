namespace RallaRia.SpatialII
{
	using System;
	using RallaRia.Exceptions;
	using RallaRia.UnitSystem;
	using RallaRia.GISGeneral.Interfaces;

	/// <summary>
	/// Grows a spatial extent by points or by other extents. The extent given to the constructor
	/// receives the results.
	/// </summary>
	public class SpatialExtentOperator
	{
		private ISpatialExtent _extent = null;

		public SpatialExtentOperator(ISpatialExtent extent)
		{
			if (extent == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.Extent));
			_extent = extent;
		}

		/// <summary>
		/// Extends the extent by a point; a null extent is set to the point itself.
		/// </summary>
		public void Extend(IPoint point)
		{
			if (_extent.IsNull())
			{
				_extent.Set(
					new BaseNumber(point.Y.SourceValue, point.Y.SourceUnitOfMeasure),
					new BaseNumber(point.Y.SourceValue, point.Y.SourceUnitOfMeasure),
					new BaseNumber(point.X.SourceValue, point.X.SourceUnitOfMeasure),
					new BaseNumber(point.X.SourceValue, point.X.SourceUnitOfMeasure));
				return;
			}
			if (point.Y > _extent.North) _extent.North.SourceValue = point.Y.SourceValue;
			if (point.Y < _extent.South) _extent.South.SourceValue = point.Y.SourceValue;
			if (point.X > _extent.East) _extent.East.SourceValue = point.X.SourceValue;
			if (point.X < _extent.West) _extent.West.SourceValue = point.X.SourceValue;
		}

		/// <summary>
		/// Extends the extent by another extent; a null extent adds nothing.
		/// </summary>
		public void Extend(ISpatialExtent extent)
		{
			if (extent == null || extent.IsNull())
				return;
			if (_extent.IsNull())
			{
				_extent.Set(
					new BaseNumber(extent.North.SourceValue, extent.North.SourceUnitOfMeasure),
					new BaseNumber(extent.South.SourceValue, extent.South.SourceUnitOfMeasure),
					new BaseNumber(extent.East.SourceValue, extent.East.SourceUnitOfMeasure),
					new BaseNumber(extent.West.SourceValue, extent.West.SourceUnitOfMeasure));
				return;
			}
			if (extent.North > _extent.North) _extent.North.SourceValue = extent.North.SourceValue;
			if (extent.South < _extent.South) _extent.South.SourceValue = extent.South.SourceValue;
			if (extent.East > _extent.East) _extent.East.SourceValue = extent.East.SourceValue;
			if (extent.West < _extent.West) _extent.West.SourceValue = extent.West.SourceValue;
		}
	}
}
