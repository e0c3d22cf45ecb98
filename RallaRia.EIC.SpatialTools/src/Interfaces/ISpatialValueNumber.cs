/*
 * A unit-aware spatial number whose value is a BaseNumber.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueNumber : ISpatialValueUomNumber
	{
		BaseNumber Value { get; set; }
	}
}
