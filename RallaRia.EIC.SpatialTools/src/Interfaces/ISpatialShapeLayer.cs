/*
 * Joins a layer with shape iteration, exposing its shape kind and a shape factory.
 */
using RallaRia.UnitSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialShapeLayer:ISpatialLayer, IShapeIterator{
		SpatialShapeLayerType ShapeLayerType { get;}

		IShape NewShape();
	}
}
