using System.Collections.Generic;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	/// <summary>
	/// The geometries read from one shape file.
	/// </summary>
	public class GeometryObjects : List<GeometryObject>
	{
		/// <summary>
		/// True when every geometry's bounding box lies within the given range, edges included.
		/// </summary>
		public bool CheckCoordinateRange (double xMin, double xMax, double yMin, double yMax)
		{
			foreach (GeometryObject geometry in this) {
				var box = geometry.BoundingBox;
				if (box.XMin < xMin || box.XMax > xMax || box.YMin < yMin || box.YMax > yMax) {
					return false;
				}
			}
			return true;
		}
	}
}
