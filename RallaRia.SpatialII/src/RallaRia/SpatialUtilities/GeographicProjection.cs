/*
 * Treats geographic coordinates as the local ones, so both conversions return the same point they
 * are given, unchanged.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialUtilities
{
	/// <summary>
	/// Projection based on arc degrees.
	/// </summary>
	public class GeographicProjection : SpatialProjection
	{
		public override IPoint ConvertFromGeographic(IPoint pointGeographic)
		{
			return pointGeographic;
		}

		public override IPoint ConvertToGeographic(IPoint pointLocal)
		{
			return pointLocal;
		}
	}
}
