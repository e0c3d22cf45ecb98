using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools.Interfaces
{
	/// <summary>
	/// Value is drawn from DefinedRepresentation.
	/// </summary>
	public interface ISpatialValueDefinedType : ISpatialValueRepresentation
	{
		DefinedTypeValue Value { get; set;}
		DefinedRepresentation DefinedRepresentation { get;}
	}
}
