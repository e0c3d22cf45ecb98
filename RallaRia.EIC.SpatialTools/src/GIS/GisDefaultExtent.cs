/*
 * Names default extent bounds as integers; members sharing a value compare equal to one another.
 */
namespace RallaRia.VALVIDEX.SpatialTools.GIS
{	
	public enum GisDefaultExtent : int
	{
		ApexMinLat = 0x0,
		ApexMinLon = 0x0,
		ApexMaxLat = 0x0,
		ApexMaxLon = 0x0,

		TatukMinLat = 1,
		TatukMinLon = 1,
		TatukMaxLat = -1,
		TatukMaxLon = -1
	}
}
