using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools.Interfaces
{
	/// <summary>
	/// Number stored in TargetUnitOfMeasure.
	/// </summary>
	public interface ISpatialValueNumber : ISpatialValueUomNumber
	{
		BaseNumber Value { get; set; }
	}
}
