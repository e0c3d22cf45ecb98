/*
 * Walks a set of shapes with a resettable cursor and reports their total count.
 */
namespace RallaRia.GISGeneral.Interfaces
{
	public interface IShapeIterator{
		void ResetShapeCursor();
		bool MoveToNextShape();
		IShape CurrentShape{get;}
		long ShapeCount{get;}
	}
}
