/*
 * Answers layer queries for a raster by mapping coordinates onto a grid of cells anchored at the
 * west and south edges of the layer extent. Point validity is read through the layer's
 * current-cell cursor, and the extent comes from the layer's stored corners.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using IPoint = RallaRia.GISGeneral.Interfaces.IPoint;
using SpatialProjection = RallaRia.SpatialUtilities.SpatialProjection;

namespace RallaRia.SpatialII
{
	internal class InternalSpatialRasterLayerOperator : InternalSpatialLayerOperator
	{
		public InternalSpatialRasterLayerOperator(ISpatialRasterLayer rasterLayer)
			: base(rasterLayer)
		{ }

		protected ISpatialRasterLayer RasterLayer
		{
			get { return SpatialLayer as ISpatialRasterLayer; }
		}

		public override bool IsPointValid(IPoint point)
		{
			BaseNumber width = RasterLayer.CellWidth;
			BaseNumber height = RasterLayer.CellHeight;
			width.TargetUnitOfMeasure = SpatialLayer.Extent.West.TargetUnitOfMeasure;
			height.TargetUnitOfMeasure = width.TargetUnitOfMeasure;
			// Sets the unit of the caller's point coordinates to the extent's unit as a side
			// effect, so their target values change after this call.
			point.X.TargetUnitOfMeasure = width.TargetUnitOfMeasure;
			point.Y.TargetUnitOfMeasure = width.TargetUnitOfMeasure;

			// Example: west 100, cell width 10 and x 125 give floor(2.5) = column 2; a point west
			// of the edge gives a negative index and is rejected.
			double xIndex = System.Math.Floor((point.X.TargetValue - SpatialLayer.Extent.West.TargetValue) / width.TargetValue);
			if (xIndex >= 0.0 && xIndex < RasterLayer.CellColumnCount)
			{
				double yIndex = System.Math.Floor((point.Y.TargetValue - SpatialLayer.Extent.South.TargetValue) / height.TargetValue);
				if (yIndex >= 0.0 && yIndex < RasterLayer.CellRowCount)
				{
					// SetCurrentCell must come before CellValid, because CellValid reads the cell
					// the cursor points at.
					RasterLayer.SetCurrentCell((int)xIndex, (int)yIndex);
					return RasterLayer.CellValid;
				}
			}
			return false;
		}

		public override ISpatialExtent ComputeExtent(
			SpatialProjection sourceProjection,
			SpatialProjection targetProjection)
		{
			ISpatialExtent extents = RasterLayer.Extent;
			// Only the north-east and south-west corners are projected; otherwise the layer's
			// Extent is returned as it is.
			if (sourceProjection != null && targetProjection != null)
			{
				IPoint nePoint = sourceProjection.ConvertToGeographic(extents.NorthEast);
				nePoint = targetProjection.ConvertFromGeographic(nePoint);

				IPoint swPoint = sourceProjection.ConvertToGeographic(extents.SouthWest);
				swPoint = targetProjection.ConvertFromGeographic(swPoint);

				extents = new DefaultImplementation.DefSpatialExtent();
				extents.Set (nePoint.Y, swPoint.Y, nePoint.X, swPoint.X);
			}

			return extents;
		}

		public override RallaRia.UnitSystem.INumber ComputeArea ()
		{
			return new BaseNumber (0.0, RasterLayer.TargetUnitOfMeasure) * 
			       new BaseNumber (0.0, RasterLayer.TargetUnitOfMeasure);
		}
	}
}
