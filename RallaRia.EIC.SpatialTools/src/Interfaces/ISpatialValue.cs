/*
 * Root of the spatial value types: a validity check and a way to mark invalid.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialValue
	{
		bool IsValid();

		void SetInvalid();
	}
}
