/*
 * Computes the areas of a polygon layer with the shoelace formula over each part's points, and
 * hands point-in-polygon tests to SpatialLayerOperator. Every part is cast to IPolygon, and each
 * part's area is added as a positive value.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialII
{
	internal class InternalSpatialPolygonLayerOperator : InternalShapeLayerOperator
	{
		public InternalSpatialPolygonLayerOperator(ISpatialShapeLayer shapeLayer)
			: base(shapeLayer)
		{ }

		protected override bool IsPointValid(IPart part, RallaRia.GISGeneral.Interfaces.IPoint point)
		{
			return SpatialLayerOperator.IsPointInPolygon(point, (IPolygon)(object)part);
		}

		public override INumber ComputeShapeArea()
		{
			INumber area = new BaseNumber(0.0, ShapeLayer.TargetUnitOfMeasure) *
					new BaseNumber(0.0, ShapeLayer.TargetUnitOfMeasure);
			// Works on whichever shape the layer cursor already points at, so the caller must
			// position that cursor first.
			IShape shape = ShapeLayer.CurrentShape;
			shape.ResetPartCursor();
			while (shape.MoveToNextPart())
			{
				IPart part = shape.CurrentPart;
				area.AddInPlace(InternalSpatialPolygonLayerOperator.ComputeArea(
					(IPolygon)(object)part, area.SourceUnitOfMeasure));
			}

			return area;
		}

		public override INumber ComputeArea()
		{
			INumber area = new BaseNumber(0.0, ShapeLayer.TargetUnitOfMeasure) *
					new BaseNumber(0.0, ShapeLayer.TargetUnitOfMeasure);
			ShapeLayer.ResetShapeCursor();
			while (ShapeLayer.MoveToNextShape())
			{
				IShape shape = ShapeLayer.CurrentShape;
				shape.ResetPartCursor();
				while (shape.MoveToNextPart())
				{
					IPart part = shape.CurrentPart;
					area.AddInPlace(InternalSpatialPolygonLayerOperator.ComputeArea(
						(IPolygon)(object)part, area.SourceUnitOfMeasure));
				}
			}
			return area;
		}

		public static INumber ComputeArea(IPolygon polygon, UnitOfMeasure uomArea)
		{
			BaseNumber area = new BaseNumber(0.0, uomArea);
			IPoint firstPoint = null;
			IPoint prevPoint = null;

			polygon.ResetPointCursor();
			while (polygon.MoveToNextPoint())
			{
				IPoint currentPoint = polygon.CurrentPoint;
				if (firstPoint == null)
				{
					firstPoint = currentPoint;
				}
				else
				{
					// Adds the cross product of each pair of consecutive vertices; the closing
					// edge back to the first point is added after the loop.
					area.AddInPlace(prevPoint.X * currentPoint.Y - currentPoint.X * prevPoint.Y);
				}

				prevPoint = currentPoint;
			}

			if (firstPoint != null && prevPoint != null)
			{
				area.AddInPlace(prevPoint.X * firstPoint.Y - firstPoint.X * prevPoint.Y);
			}

			// Example: the square (0,0),(1,0),(1,1),(0,1) sums 0+1+1+0 = 2, which halves to 1; the
			// sign flip makes clockwise and counter-clockwise vertex orders give the same area.
			area /= 2.0;
			if (area.SourceValue < 0.0)
			{
				area.SourceValue = -area.SourceValue;
			}

			return area;
		}
	}
}
