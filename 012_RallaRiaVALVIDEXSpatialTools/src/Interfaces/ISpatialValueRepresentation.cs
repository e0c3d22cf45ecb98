using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools.Interfaces
{
	/// <summary>
	/// Value that carries a representation describing its meaning.
	/// </summary>
	public interface ISpatialValueRepresentation : ISpatialValueType
	{
		Representation Representation { get; }
	}
}
