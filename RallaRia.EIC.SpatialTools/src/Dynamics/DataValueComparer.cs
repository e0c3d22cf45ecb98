/*
 * Compares times with a tolerance window: the first time equals the second when it lies strictly
 * between second minus MinusTolerance and second plus PlusTolerance, compares 1 above that window
 * and -1 below it.
 */
using System.Collections;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
	class DataValueComparer : IComparer
	{
		double _plusTolerance;
		double _minusTolerance;

		public DataValueComparer(int plusTolerance, int minusTolerance)
		{
			_plusTolerance = plusTolerance;
			_minusTolerance = minusTolerance;
		}

		#region IComparer members

		public double PlusTolerance
		{
			get { return _plusTolerance; }
			set { _plusTolerance = value; }
		}
		public double MinusTolerance
		{
			get { return _minusTolerance; }
			set { _minusTolerance = value; }
		}

		/// <summary>
		/// y must be a boxed long, since it is unboxed directly.
		/// </summary>
		public int Compare(object x, object y)
		{
			DataValueInstance dvi = (DataValueInstance)x;
			long time = (long)y;

			if (dvi.Time == time)
				return 0;
			// With plus 5 and minus 3 against time 100: 98 gives 0, 97 gives -1, 105 gives 1.
			if (dvi.Time > time - MinusTolerance)
			{
				if (dvi.Time < time + PlusTolerance)
					return 0;
				return 1;
			}
			return -1;
		}

		public int Compare(long time1, long time2)
		{
			if (time1 == time2)
				return 0;
			if (time1 > time2 - MinusTolerance)
			{
				if (time1 < time2 + PlusTolerance)
					return 0;
				return 1;
			}
			return -1;
		}

		public int Compare(DataValueInstance dvi, long time)
		{
			if (dvi.Time == time)
				return 0;
			if (dvi.Time > time - MinusTolerance)
			{
				if (dvi.Time < time + PlusTolerance)
					return 0;
				return 1;
			}
			return -1;
		}

		public int Compare(DataValueInstance dvi1, DataValueInstance dvi2)
		{
			if (dvi1.Time == dvi2.Time)
				return 0;
			if (dvi1.Time > dvi2.Time - MinusTolerance)
			{
				if (dvi1.Time < dvi2.Time + PlusTolerance)
					return 0;
				return 1;
			}
			return -1;
		}
		#endregion
	}
}
