/*
 * A spatial value holding a readable and writable single byte.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValueByte : ISpatialValue
	{
		byte Value { get; set;}
	}
}
