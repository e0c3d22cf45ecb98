/*
 * Describes a shape as a resettable cursor over its parts, with extent, part count, WKB export and
 * simplification.
 */
using RallaRia.UnitSystem;
namespace RallaRia.GISGeneral.Interfaces
{
	public interface IShape{
		ShapeType ShapeType{get;}

		void ResetPartCursor();
		bool MoveToNextPart();
		IPart CurrentPart{get;}
		IPart NewPart();

		ISpatialExtent Extent{get;}
		long PartCount{get;}

        byte[] GetAsWKB();

		int Simplify(double tolerance);
	}
}
