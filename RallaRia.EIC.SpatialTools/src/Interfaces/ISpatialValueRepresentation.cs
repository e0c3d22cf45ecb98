/*
 * A typed spatial value that also exposes its read-only Representation.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueRepresentation : ISpatialValueType
	{
		Representation Representation { get; }
	}
}
