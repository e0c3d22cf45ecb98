/*
 * A spatial value holding a readable and writable double.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueDouble : ISpatialValue
	{
		double Value { get; set;}
	}
}
