/*
 * Treats a query point as valid when it coincides with a vertex of some part in the point layer,
 * and reports null as the area of any shape.
 */
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.SpatialII
{
	internal class InternalSpatialPointLayerOperator : InternalShapeLayerOperator
	{
		public InternalSpatialPointLayerOperator(ISpatialShapeLayer shapeLayer)
			: base(shapeLayer)
		{ }

		protected override bool IsPointValid(IPart part, IPoint point)
		{
			part.ResetPointCursor();
			while (part.MoveToNextPoint())
			{
				IPoint layerPoint = part.CurrentPoint;
				// A match needs both coordinates to compare equal (Compare returns 0), with no
				// tolerance.
				if (layerPoint.X.Compare(point.X) == 0 &&
				    layerPoint.Y.Compare(point.Y) == 0)
				{
					return true;
				}
			}

			return false;
		}

		public override RallaRia.UnitSystem.INumber ComputeShapeArea ()
		{
			return null;
		}
	
	}
}
