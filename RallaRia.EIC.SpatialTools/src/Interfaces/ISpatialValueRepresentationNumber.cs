/*
 * A unit-aware, represented spatial number whose VariableNumber value and VariableRepresentation
 * can both be replaced.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueRepresentationNumber : ISpatialValueRepresentation, ISpatialValueUomNumber
	{
		VariableRepresentation VariableRepresentation { get; set;}
		VariableNumber Value { get; set; }
	}
}
