/*
 * Describes one part of a shape as a resettable cursor over its points, with its extent and point
 * count.
 */
using RallaRia.UnitSystem;

namespace RallaRia.GISGeneral.Interfaces{
	public interface IPart{
		void ResetPointCursor();
		bool MoveToNextPoint();
		IPoint CurrentPoint{get;}
		IPoint NewPoint();

		ISpatialExtent Extent{get;}

		int Count { get; }
	}
}
