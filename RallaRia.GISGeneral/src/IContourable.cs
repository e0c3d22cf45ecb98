/*
 * Contract for data that is interpolated or contoured through a supplied spatial interpolator,
 * with map type and boundary use as settings.
 */
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Summary description for IContourable.
	/// </summary>
	public interface IContourable
	{
		void GetInterpolatedMap(ISpatialInterpolator interpolator);
		void GetContourMap(ISpatialInterpolator interpolator);
		SpatialDataTable GetInterpolatedData(ref ISpatialInterpolator interpolator);
		MapTypes MapType
		{
			get;
			set;
		}	
		bool UseBoundary
		{
			get;
			set;
		}
	}
}
