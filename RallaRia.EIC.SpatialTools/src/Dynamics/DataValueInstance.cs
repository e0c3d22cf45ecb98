/*
 * Holds one sample's time and value plus in-use and pool-origin flags; Set marks it in use, while
 * UnSet clears only the flag and leaves time and value in place.
 */
#define DEBUG_VALIDATE

namespace RallaRia.EIC.SpatialTools.Dynamics
{
	public class DataValueInstance
	{
		bool _inUse;
		long _time;
		object _value;
		bool _fromPool;

		internal DataValueInstance()
		{
		}

		internal void Set(long time, object value)
		{
			_time = time;
			_value = value;
			_inUse = true;
		}

		internal void UnSet()
		{
			_inUse = false;
		}

		#region Properties

		internal bool InUse
		{
			get { return _inUse; }
		}

		internal bool FromPool
		{
			set { _fromPool = value; }
			get { return _fromPool; }
		}

		public long Time
		{
			get { return _time; }
			set { _time = value; }
		}
		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion
	}
}
