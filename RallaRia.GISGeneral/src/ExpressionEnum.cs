/*
 * Shared GIS enumerations: reference ellipsoids, map-control interaction modes, default extent
 * values, shape kinds and WKB geometry type identifiers. Several GisDefaultExtent members share
 * one underlying value, so converting such a value back to a name cannot tell them apart.
 */
namespace RallaRia.GISGeneral
{
	public enum Ellipsoid
	{
		/// <summary>
		/// Numbering starts at 1 and later members count up from it, so Clarke1866 is 5.
		/// </summary>
		Airy = 1,
		Australian_National,
		Bessel_1841,
		Bessel_1841_Nambia,
		Clarke1866,
		Clarke1880,
		Everest,
		Fischer_1960_Mercury,
		Fischer_1968,
		GRS1967,
		GRS1980,
		Helmert_1906,
		Hough,
		International,
		Krassovsky,
		Modified_Airy,
		Modified_Everest,
		Modified_Fischer_1960,
		South_American_1969,
		WGS_60,
		WGS_66,
		WGS_72,
		WGS_84,
	}

	public enum GISMapControlMode
	{
		Unknown = 0,
		Select = 1,
		Zoom = 2,
		Drag = 3,
		Measure = 4,
		RectangleSelection = 5,
		PolygonSelection = 6,
	}

	public enum GisDefaultExtent
	{
		ApexMinLat = 0,
		ApexMinLon = 0,
		ApexMaxLat = 0,
		ApexMaxLon = 0,
		TatukMinLat = 1,
		TatukMinLon = 1,
		TatukMaxLat = -1,
		TatukMaxLon = -1,
	}

	public enum GisShapeType
	{
		Polygon = 0,
		MultiLine = 1,
		Point = 2,
		Line = 3,
	}

	public enum GisWKBShapeTypesIDs
	{
		Point = 1,
		LineString = 2,
		Polygon = 3,
		MultiPoint = 4,
		PolyLine = 5,
		Ring = 6,
		GeometryCollection = 7,
		PointM = 10,
		MultiPointM = 11,
	}
}
