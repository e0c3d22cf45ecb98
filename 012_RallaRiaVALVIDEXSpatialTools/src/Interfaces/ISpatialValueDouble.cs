using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools.Interfaces
{
	/// <summary>
	/// Raw double that has no unit attached.
	/// </summary>
	public interface ISpatialValueDouble : ISpatialValue
	{
		double Value { get; set;}
	}
}
