/*
 * Describes a bounding box by its four edges, corner points, width and height, with a null state
 * that SetNull sets and IsNull reports.
 */
using RallaRia.UnitSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialExtent{
		BaseNumber North{get;}
		BaseNumber South{get;}
		BaseNumber East{get;}
		BaseNumber West{get;}

		IPoint SouthWest { get;}
		IPoint NorthEast { get;}

		bool IsNull();
		void SetNull();

		BaseNumber Width { get; }
		BaseNumber Height { get; }

		void Set(BaseNumber north, BaseNumber south, BaseNumber east, BaseNumber west);
	}
}
