/*
 * Supplies the traversal shared by the point, line and polygon layer operators. Each query walks
 * the layer's shape cursor, then each shape's part cursor, then each part's point cursor, and
 * resets every cursor before moving it. Point validity goes down from layer to shape to part and
 * stops at the first part that accepts the point, so the layer's cursor is left on that shape.
 * Extent sends every point through a converter chosen once per call and widens a single extent
 * with it. These calls move the layer's shared cursor, so any caller that relies on CurrentShape
 * must reposition it afterwards.
 */
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.SpatialUtilities;
using RallaRia.UnitSystem;

namespace RallaRia.SpatialII
{
	internal abstract class InternalShapeLayerOperator : InternalSpatialLayerOperator
	{
		public InternalShapeLayerOperator(ISpatialShapeLayer spatialLayer)
			: base(spatialLayer)
		{
		}

		protected ISpatialShapeLayer ShapeLayer
		{
			get { return SpatialLayer as ISpatialShapeLayer; }
		}

		public override bool IsPointValid (RallaRia.GISGeneral.Interfaces.IPoint point)
		{
			ShapeLayer.ResetShapeCursor ();

			while (ShapeLayer.MoveToNextShape ()) {
				if (IsPointValid (ShapeLayer.CurrentShape, point)) {
					return true;
				}
			}

			return false;
		}

		public override INumber ComputeArea ()
		{
			// Yields zero in the layer unit multiplied by itself, so the result carries an area
			// unit.
			return new BaseNumber (0.0, ShapeLayer.TargetUnitOfMeasure)*
			       new BaseNumber (0.0, ShapeLayer.TargetUnitOfMeasure);
		}
		/// <summary>
		/// Calculates the projected or unprojected [min lon, min lat, maxx lon, max lat] of all shapes in the layer.
		/// </summary>
		/// <param name="sourceProjection">If non-null, the projection the shapes are currently represented in.</param>
		/// <param name="targetProjection">If non-null, the projection the shapes are to be calculated in.</param>
		public override ISpatialExtent ComputeExtent(
			SpatialProjection sourceProjection,
			SpatialProjection targetProjection)
		{
			ISpatialExtent extents = new DefSpatialExtent();
			ProjectionConverterBase _projection;
			// Points are projected only when both projections are given; if either is null, the
			// null converter passes them through unchanged.
			if (sourceProjection != null && targetProjection != null)
			{
				_projection = new ProjectionConverter(sourceProjection,targetProjection);
			}
			else
			{
				_projection = new NullProjectionConverter();
			}

			SpatialExtentOperator extentsOp = new SpatialExtentOperator(extents);

			ShapeLayer.ResetShapeCursor ();

			while (ShapeLayer.MoveToNextShape ()) {
				IShape shape = ShapeLayer.CurrentShape;

				shape.ResetPartCursor ();
				while (shape.MoveToNextPart ()) {
					IPart part = shape.CurrentPart;

					part.ResetPointCursor ();
					
					while (part.MoveToNextPoint ()) {
						IPoint point = _projection.Convert (part.CurrentPoint);
						extentsOp.Extend (point);
					}
				}
			}

			// If the layer has no points, Extend is never called and the new DefSpatialExtent is
			// returned as created.
			return extents;
		}

		abstract private class ProjectionConverterBase
		{
			public abstract IPoint Convert(IPoint sourcePoint);
		}

		private class ProjectionConverter:ProjectionConverterBase
		{
			private SpatialProjection _sourceProjection;
			private SpatialProjection _targetProjection;
			public ProjectionConverter(SpatialProjection sourceProjection, SpatialProjection targetProjection)
			{
				_sourceProjection = sourceProjection;
				_targetProjection = targetProjection;
			}
			/// <summary>
			/// Passes through geographic coordinates as a common intermediate, so any pair of
			/// SpatialProjection subclasses can be combined.
			/// </summary>
			public override IPoint Convert(IPoint sourcePoint)
			{
				// Projection from Source to Geographic
				IPoint geographicPoint = _sourceProjection.ConvertToGeographic(sourcePoint);

				// Projection from Geographic to Target
				geographicPoint = _targetProjection.ConvertFromGeographic(geographicPoint);

				return geographicPoint;
			}
		}

		private class NullProjectionConverter:ProjectionConverterBase
		{
			public override IPoint Convert(IPoint sourcePoint)
			{
				return sourcePoint;
			}
		}


		protected virtual bool IsPointValid(IShape shape, IPoint point)
		{
			shape.ResetPartCursor ();
			while (shape.MoveToNextPart ()) {
				if (IsPointValid (shape.CurrentPart, point))
					return true;
			}

			return false;
		}

		public abstract INumber ComputeShapeArea ();

		protected abstract bool IsPointValid (IPart part, IPoint point);
	}
}
