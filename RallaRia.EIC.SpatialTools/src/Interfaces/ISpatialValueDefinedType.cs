/*
 * A represented spatial value holding a DefinedTypeValue and exposing its read-only
 * DefinedRepresentation.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueDefinedType : ISpatialValueRepresentation
	{
		DefinedTypeValue Value { get; set;}
		DefinedRepresentation DefinedRepresentation { get;}
	}
}
