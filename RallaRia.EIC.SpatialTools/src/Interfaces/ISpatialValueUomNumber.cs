/*
 * A typed spatial number carrying a settable source unit, target unit and INumber.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueUomNumber : ISpatialValueType
	{
		UnitOfMeasure SourceUnitOfMeasure { get; set;}
		UnitOfMeasure TargetUnitOfMeasure { get; set;}
		INumber Number { get; set;}
	}
}
