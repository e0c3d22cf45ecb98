/*
 * Runs the shared shape-layer traversal over a line layer. ComputeShapeArea gives null for every
 * shape, so callers must handle a null area.
 */
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialII
{
	internal class InternalSpatialLineLayerOperator : InternalShapeLayerOperator
	{
		public InternalSpatialLineLayerOperator(ISpatialShapeLayer shapeLayer)
			: base(shapeLayer)
		{ }

		protected override bool IsPointValid(IPart part, IPoint point)
		{
			ExceptionManager.Throw(new System.NotImplementedException());
			return false;
		}

		public override INumber ComputeShapeArea()
		{
			return null;
		}
	}
}
