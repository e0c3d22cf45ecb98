/*
 * Defines the operations that every layer operator supplies: point validity, area and extent. It
 * keeps the layer given at construction, and subclasses read that layer through SpatialLayer and
 * cast it to their own layer type.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialUtilities;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialII
{
	internal abstract class InternalSpatialLayerOperator
	{

		private ISpatialLayer _spatialLayer;

		protected ISpatialLayer SpatialLayer
		{ get { return _spatialLayer; } }

		public InternalSpatialLayerOperator(ISpatialLayer spatialLayer)
		{
			_spatialLayer = spatialLayer;
		}

		public abstract bool IsPointValid(IPoint point);

		public abstract RallaRia.UnitSystem.INumber ComputeArea();

		public abstract ISpatialExtent ComputeExtent(
			SpatialProjection sourceProjection,
			SpatialProjection targetProjection);
	}
}
