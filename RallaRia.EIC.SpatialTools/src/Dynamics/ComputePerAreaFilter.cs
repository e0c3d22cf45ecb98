/*
 * Divides a cached area value by the product of a cached distance value and the configured width,
 * then writes the quotient back into the area value's own number. It acts only when both
 * DataValues have a loaded cache and a width is set, and Filter returns true on every path.
 */
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
	public class ComputePerAreaFilter: IDataExitFilter, IDataFilter, IWidthDependentFilter
	{
		DataValue _dv;
		DataValue _dvDistance;
		BaseNumber _width;
		MultiVariableTimeShifter _parent;

		public ComputePerAreaFilter()
		{
		}

		public DataValue DataValueDistance
		{
			get { return _dvDistance; }
			set { _dvDistance = value; }
		}

		public INumber Width
		{
			get { return _width; }
			set 
			{
				// Builds a separate BaseNumber from the incoming source value and unit, then
				// copies the target unit across.
				_width = new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure);
				_width.TargetUnitOfMeasure = value.TargetUnitOfMeasure;
			}
		}

		#region IDataExitFilter Members

		public DataValue DataValue
		{
			get { return _dv; }
			set { _dv = value; }
		}

		public MultiVariableTimeShifter TimeShifter
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public bool Filter()
		{
			DataValueInstance dvi = _dv.CachedValue;
			if (dvi != null) // if the area value is in the cache
			{
				DataValueInstance dviDistance = _dvDistance.CachedValue;
				if (dviDistance != null)
				{
					// The result replaces the source unit and value of the area number itself, so
					// every holder of that cached instance sees the quotient afterwards.
					if (Width != null)
					{
						// calculate the quantity of area covered per
						// second
						BaseNumber areaPerTime = BaseNumber.Divide(dvi.Value as INumber, BaseNumber.Multiply(dviDistance.Value as INumber, Width));
						// convert this back into area and time
						(dvi.Value as INumber).SetSource(areaPerTime.SourceUnitOfMeasure, areaPerTime.SourceValue);
					}
				}
			}
			return true;
		}

		public bool IsDependantOn(IDataFilter dataFilter)
		{
			// Reports a dependency when the other filter's DataValue is either of the two inputs
			// read here.
			if (dataFilter.DataValue == _dv || dataFilter.DataValue == _dvDistance)
				return true;

			return false;
		}

		public void Complete()
		{
		}

		#endregion
	}
}
