using System;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// A point that holds its own coordinates.
	/// </summary>
	public class DefPointStandAlone : IPoint
	{
		/// <summary>
		/// The X coordinate of this point
		/// </summary>
		private BaseNumber _x;

		/// <summary>
		/// The Y coordinate of this point
		/// </summary>
		private BaseNumber _y;
		
		/// <summary>
		/// Constructor -- requires an X,Y pair (cannot be null)
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public DefPointStandAlone(RallaRia.UnitSystem.BaseNumber x, RallaRia.UnitSystem.BaseNumber y)
		{
			if(x == null) throw new System.ArgumentNullException( SpatialTools.XCoordinate );
			else _x = x;
			if(y == null) throw new System.ArgumentNullException( SpatialTools.YCoordinate );
			else _y = y;
			if(!NorvaZo.IsNull(_x))
			{
				// A missing target unit falls back to the source unit, so reading the target value
				// gives the source value unchanged.
				if(_x.TargetUnitOfMeasure == null)
				{
					_x.TargetUnitOfMeasure = _x.SourceUnitOfMeasure;
				}
			}
			if(!NorvaZo.IsNull(_y))
			{
				if(_y.TargetUnitOfMeasure == null)
				{
					_y.TargetUnitOfMeasure = _y.SourceUnitOfMeasure;
				}
			}
		}

		/// <summary>
		/// Getter and setter for the X coordinate
		/// </summary>
		public RallaRia.UnitSystem.BaseNumber X
		{
			get
			{
				return _x;
			}
			set
			{
				// Unlike the constructor, the setters do not fill in a missing target unit.
				if(value == null) throw new System.ArgumentNullException( SpatialTools.XCoordinate );
				_x = value;
			}
		}

		/// <summary>
		/// Getter and setter for the Y coordinate
		/// </summary>
		public RallaRia.UnitSystem.BaseNumber Y
		{
			get
			{
				return _y;
			}
			set
			{
				if(value == null) throw new System.ArgumentNullException( SpatialTools.YCoordinate );
				_y = value;
			}
		}
		
		private System.Nullable<double> _z;

		/// <summary>
		/// Getter for the Z measure property.
		/// If the measure was never set, will return null
		/// </summary>
		public System.Nullable<double> Z
		{
			get
			{
				return _z;
			}
		}

		/// <summary>
		/// This setter is more direct (avoids the BaseNumber overhead) 
		/// since we already know the SourceUnitOfMeasure matches
		/// </summary>
		public void SetXY(double x, double y)
		{
			// Writes source values directly, so callers must pass numbers already in the point's
			// source unit.
			_x.SourceValue = x;
			_y.SourceValue = y;
		}

		/// <summary>
		/// Sets the Z measure of this point
		/// </summary>
		public void AddMeasure(double z)
		{
			_z = z;
		}
	}
}
