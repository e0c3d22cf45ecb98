/*
 * A point whose X and Y are number objects with units, held by reference, plus an optional Z
 * measure that stays null until AddMeasure sets it. The constructor rejects null coordinates and
 * gives any coordinate without a target unit its own source unit, so target values can be read at
 * once.
 */
namespace RallaRia.SpatialII.DefaultImplementation
{
	using RallaRia.Exceptions;
	using RallaRia.UnitSystem;
	using RallaRia.GISGeneral.Interfaces;

	public class DefPointStandAlone : IPoint
	{
		private BaseNumber _x;
		private BaseNumber _y;
		private double? _z;

		public DefPointStandAlone(BaseNumber x, BaseNumber y)
		{
			if (x == null)
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.XCoordinate));
			if (y == null)
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.YCoordinate));
			_x = x;
			_y = y;
			if (!NorvaZo.IsNull(_x) && _x.TargetUnitOfMeasure == null)
			{
				_x.TargetUnitOfMeasure = _x.SourceUnitOfMeasure;
			}
			if (!NorvaZo.IsNull(_y) && _y.TargetUnitOfMeasure == null)
			{
				_y.TargetUnitOfMeasure = _y.SourceUnitOfMeasure;
			}
		}
		#region IPoint implementation

		#region IPoint Members

		public BaseNumber X
		{
			get {return _x;}
			set
			{
				if(value == null)
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.XCoordinate));
				_x = value;
			}
		}

		public BaseNumber Y
		{
			get {return _y;}
			set
			{
				if(value == null)
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.YCoordinate));
				_y = value;
			}
		}

		public double? Z
		{
			get { return _z; }
		}

		#endregion

		/// <summary>
		/// Writes into the existing coordinate objects instead of replacing them, so their units
		/// stay and anyone holding the X or Y reference sees the new values.
		/// </summary>
		public void SetXY(double x, double y)
		{
			_x.SourceValue = x;
			_y.SourceValue = y;
		}

		public void AddMeasure(double z)
		{
			_z = z;
		}

		#endregion
	}
}
