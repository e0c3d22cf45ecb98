/*
 * Writes in-memory spatial layers to RCD files through ShapeWriter, ColumnWriter and
 * RasterGridWriter. Shape layers are walked with the layer's shape, part and point cursors, and
 * each point goes out as a SpatialPoint carrying X, Y and a float slope. Attribute columns from
 * the DataPlaneDefinition array are written afterwards, in a second pass over the same shape
 * cursor, to the same file path. The two public ExportShapeLayer overloads differ only in how the
 * slope is read, which they hand to the private overload as a GetSlopeValue delegate.
 * ExportShapeAsPoints instead regroups all points, splitting parts or shapes at marker values.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using RallaRia.UnitSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;
using System.Collections.Generic;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD
{
	public static class RCDSpatialLayerExporter
	{
		#region Delegates

		/// <summary>
		/// Returns the slope for the current point; newShape is true only for the first point of
		/// each shape, so an implementation can reset per-shape state there.
		/// </summary>
		private delegate float GetSlopeValue(ISpatialValue spatialValue, bool newShape);

		#endregion Delegates

		public static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueDouble slope)
		{
			// A double slope already reflects the current point through the layer, so newShape is
			// ignored and the value is just narrowed to float.
			GetSlopeValue slopeDelegate = delegate(ISpatialValue spatialValue, bool newShape)
										  {
											  ISpatialValueDouble value = (ISpatialValueDouble)spatialValue;
											  return (float)value.Value;
										  };

			// The private overload takes ref ISpatialValue, and C# requires a ref argument of
			// exactly that type, so the slope is passed through a local.
			ISpatialValue val = slope;
			ExportShapeLayer(filePathName, shapeLayer, dataPlaneDefinitions,
							 processSlope, ref val, slopeDelegate);
		}
		/// <summary>
		/// Here each shape's slope is a byte array packed with one float per point, as the
		/// importer's byte-array ReadPoints builds it; the delegate reads those floats in point
		/// order.
		/// </summary>
		public static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueByteArray slope)
		{
			// Both locals are captured by the delegate and live across its calls, so the reader's
			// position carries from one point to the next within a shape.
			MemoryStream stream;
			BinaryReader reader = null;
			GetSlopeValue slopeDelegate = delegate(ISpatialValue spatialValue, bool newShape)
			                              	{
			                              		ISpatialValueByteArray v = (ISpatialValueByteArray) spatialValue;
			                              		// At a shape's first point the previous shape's
			                              		// reader is dropped and a new one opens over this
			                              		// shape's bytes; if the value is invalid the reader
			                              		// stays null and every point of that shape gets
			                              		// slope 0.
			                              		if (newShape)
			                              		{
			                              			if (reader != null)
			                              			{
			                              				reader.Close();
			                              				reader = null;
			                              			}
			                              			if (v.IsValid())
			                              			{
			                              				stream = new MemoryStream(v.Value);
			                              				reader = new BinaryReader(stream);
			                              			}
			                              		}
			                              		if (reader == null)
			                              		{
			                              			return 0;
			                              		}
			                              		// Each call consumes 4 bytes; a shape with more
			                              		// points than stored floats makes ReadSingle throw
			                              		// EndOfStreamException.
			                              		return reader.ReadSingle();
			                              	};

			ISpatialValue val = slope;
			ExportShapeLayer(filePathName, shapeLayer, dataPlaneDefinitions,
			                 processSlope, ref val, slopeDelegate);
		}
		
		/// <summary>
		/// Writes a grid header with the layer's row and column counts and its extent in arc
		/// degrees, then one column per definition holding one value per cell.
		/// </summary>
		public static void ExportRasterLayer(string filePathName, ISpatialRasterLayer rasterLayer, DataPlaneDefinition[] dataPlaneDefinitions)
		{
			RasterGridWriter rasterGridWriter = new RasterGridWriter();

			ISpatialExtent extent = rasterLayer.Extent;
			UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
			// The edges get arc degrees as their target unit before their TargetValue is read for
			// the grid header.
			extent.North.TargetUnitOfMeasure = uom;
			extent.South.TargetUnitOfMeasure = uom;
			extent.East.TargetUnitOfMeasure = uom;
			extent.West.TargetUnitOfMeasure = uom;

			SpatialExtent spatialExtent = new SpatialExtent(rasterLayer.Extent.North.TargetValue,
			                                                rasterLayer.Extent.South.TargetValue,
			                                                rasterLayer.Extent.East.TargetValue,
			                                                rasterLayer.Extent.West.TargetValue);

			SpatialRasterGridLayer spatialRasterGridLayer = new SpatialRasterGridLayer(rasterLayer.CellRowCount, rasterLayer.CellColumnCount, spatialExtent);

			rasterGridWriter.Open(filePathName, spatialRasterGridLayer);

			ColumnWriter columnWriter = new ColumnWriter();
			// Each column is declared with rows × columns values; a 4 × 5 grid gives 20 values per
			// column.
			columnWriter.Open(filePathName, false, dataPlaneDefinitions.Length);

			foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
			{
				columnWriter.WriteColumn(dataPlaneDefinition.ColumnID,
				                         dataPlaneDefinition.SpatialColumnType,
				                         rasterLayer.CellRowCount*rasterLayer.CellColumnCount);

				// Cells go out row by row, columns inner, and SetCurrentCell takes (column, row);
				// for a 2-column grid the order is (0,0), (1,0), (0,1), (1,1). WriteShapeValue is
				// called once after each move.
				for (int r = 0; r < rasterLayer.CellRowCount; r++)
				{
					for (int c = 0; c < rasterLayer.CellColumnCount; c++)
					{
						rasterLayer.SetCurrentCell(c, r);
						dataPlaneDefinition.WriteShapeValue(columnWriter);
					}
				}
			}

			// The column writer is closed first, the reverse of the order the two writers were
			// opened.
			columnWriter.Close();

			rasterGridWriter.Close();
		}
		/// <summary>
		/// Passes false, so multi-part export splits parts only on slopes above 999.
		/// </summary>
		public static void ExportShapeAsPoints(string filePathName,
		                                       ISpatialShapeLayer shapeLayer,
		                                       ref ISpatialValueDouble slope,
		                                       DataPlaneDefinition[] dataPlaneDefinitions,
		                                       LayerExportMethod layerExportMethod)
		{
			ExportShapeAsPoints(filePathName, shapeLayer, ref slope, dataPlaneDefinitions,
			                    layerExportMethod, false);
		}
		public static void ExportShapeAsPoints(string filePathName,
											   ISpatialShapeLayer shapeLayer,
											   ref ISpatialValueDouble slope,
											   DataPlaneDefinition[] dataPlaneDefinitions,
											   LayerExportMethod layerExportMethod,
											   bool addExtraPointAtEndOfShape)
		{
			// Only two methods are handled; any other throws before a file is written.
			switch (layerExportMethod)
			{
				case LayerExportMethod.MultiShapeMultiPartMultiPoints:
					ExportMultiPartMultiPoints(filePathName, shapeLayer, ref slope, addExtraPointAtEndOfShape);
					break;
				case LayerExportMethod.SingleShapeSinglePartMultiPoints:
					ExportSinglePartMultiPoints(filePathName, shapeLayer, ref slope);
					break;
				default:
					throw new ApplicationException("Unexpected layer export method");
			}

			// One value per shape of the source layer is written, while the geometry above may
			// hold one shape or one per marker-separated group.
			if (dataPlaneDefinitions != null)
			{
				ColumnWriter columnWriter = new ColumnWriter();
				columnWriter.Open(filePathName, false, dataPlaneDefinitions.Length);

				foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
				{
					columnWriter.WriteColumn(dataPlaneDefinition.ColumnID,
											 dataPlaneDefinition.SpatialColumnType,
											 shapeLayer.ShapeCount);

					shapeLayer.ResetShapeCursor();
					while (shapeLayer.MoveToNextShape())
					{
						dataPlaneDefinition.WriteShapeValue(columnWriter);
					}
				}
				columnWriter.Close();
			}
		}

		private static void ExportMultiPartMultiPoints(string filePathName,
		                                               ISpatialShapeLayer shapeLayer,
		                                               ref ISpatialValueDouble slope,
		                                               bool addExtraPointAtEndOfShape)
		{
			if (addExtraPointAtEndOfShape)
			{
				WriteMultiPartMultiPointWithShapeIdentifer(filePathName, shapeLayer, slope);
			}
			else
			{
				WriteMultiPartMultiPoints(filePathName, shapeLayer, slope);
			}
		}

		/// <summary>
		/// Flattens every point of the layer into one output shape and starts a new part whenever a
		/// point's slope is above 999, except at the very first point. Slopes 1000, 2, 1000, 5 give
		/// parts {1000, 2} and {1000, 5}: the marker point opens the new part rather than ending
		/// the old one.
		/// </summary>
		private static void WriteMultiPartMultiPoints(string filePathName, ISpatialShapeLayer shapeLayer,
		                                              ISpatialValueDouble slope)
		{
			Dictionary<int, List<SpatialPoint>> pointListByPartDictionary = new Dictionary<int, List<SpatialPoint>>(16);
			List<SpatialPoint> pointList = new List<SpatialPoint>(16);

			int partKey = 1;

			shapeLayer.ResetShapeCursor();
			// Keeps a marker on the very first point from producing an empty first part.
			bool firstTime = true;
			while (shapeLayer.MoveToNextShape())
			{
				IShape shape = shapeLayer.CurrentShape;
				shape.ResetPartCursor();
				while (shape.MoveToNextPart())
				{
					IPart part = shape.CurrentPart;
					part.ResetPointCursor();
					while (part.MoveToNextPoint())
					{
						IPoint point = part.CurrentPoint;

						// A null or invalid slope gives 0, which never opens a part.
						double currentSlope = 0;
						if (slope != null && slope.IsValid())
						{
							currentSlope = slope.Value;
						}

						if (currentSlope > 999 && !firstTime)
						{
							pointListByPartDictionary.Add(partKey, pointList);
							pointList = new List<SpatialPoint>(16);
							partKey++;
						}

						SpatialPoint spatialPoint = new SpatialPoint(point.X.TargetValue,
																	 point.Y.TargetValue,
																	 (float) currentSlope);
						pointList.Add(spatialPoint);

						firstTime = false;
					}
				}
			}
			// The last group is added only if it holds points; an empty layer yields one shape
			// with zero parts.
			if (pointList.Count > 0)
			{
				pointListByPartDictionary.Add(partKey, pointList);
			}

			ShapeWriter shapeWriter = new ShapeWriter();
			shapeWriter.Open(filePathName, false, 1);
			shapeWriter.WriteShape(pointListByPartDictionary.Count);

			foreach (KeyValuePair<int, List<SpatialPoint>> pair in pointListByPartDictionary)
			{
				List<SpatialPoint> tempPointList = pair.Value;
				shapeWriter.WritePart(tempPointList.Count);
				foreach (SpatialPoint spatialPoint in tempPointList)
				{
					shapeWriter.WritePoint(spatialPoint);
				}
			}
			shapeWriter.Close();
		}

		/// <summary>
		/// Undoes the layout the importer builds with addExtraPointEndOfShape: a point whose source
		/// X and Y both round to -999.9 closes the current output shape, and within a shape a point
		/// whose slope rounds to 999.9 opens a new part. Points A (slope 999.9), B, marker, C give
		/// shape 1 with part {A, B} and shape 2 with part {C}.
		/// </summary>
		private static void WriteMultiPartMultiPointWithShapeIdentifer(string filePathName, ISpatialShapeLayer shapeLayer,
		                                              ISpatialValueDouble slope)
		{
			int shapeKey = 1;

			Dictionary<int, Dictionary<int, List<SpatialPoint>>> shapeDictionary = new Dictionary<int, Dictionary<int, List<SpatialPoint>>>();

			Dictionary<int, List<SpatialPoint>> pointListByPartDictionary = new Dictionary<int, List<SpatialPoint>>(16);
			List<SpatialPoint> pointList = new List<SpatialPoint>(16);

			int partKey = 1;
			// Shape 1 is registered up front so points before the first marker have a shape to
			// land in.
			shapeDictionary.Add(shapeKey, pointListByPartDictionary);

			shapeLayer.ResetShapeCursor();
			while (shapeLayer.MoveToNextShape())
			{
				IShape shape = shapeLayer.CurrentShape;
				shape.ResetPartCursor();
				while (shape.MoveToNextPart())
				{
					IPart part = shape.CurrentPart;
					part.ResetPointCursor();
					while (part.MoveToNextPoint())
					{
						IPoint point = part.CurrentPoint;

						// Rounding to one decimal lets 999.9f, which widens to about 999.90002 as
						// a double, still match 999.9 below.
						float currentSlope = 0;
						if (slope != null && slope.IsValid())
						{
							currentSlope = (float) slope.Value;
						}
						
						SpatialPoint spatialPoint = new SpatialPoint(point.X.TargetValue,
																	 point.Y.TargetValue,
																	 currentSlope);

						// The marker is checked on SourceValue, the coordinate as stored, and is
						// never written. The break leaves only the point loop, so later points of
						// that part are skipped while the next part continues into the new shape.
						if (Math.Round(point.X.SourceValue, 1) == -999.9 && Math.Round(point.Y.SourceValue, 1) == -999.9)
						{
							shapeKey++;
							partKey = 1;

							pointListByPartDictionary = new Dictionary<int, List<SpatialPoint>>(16);
							shapeDictionary.Add(shapeKey, pointListByPartDictionary);

							break;
						}

						// A new part list is created at a marker, or when the current shape has no
						// part yet, so points that come before the first marker start a part of
						// their own.
						if (Math.Round(currentSlope, 1) == 999.9 || pointListByPartDictionary.Count == 0)
						{
							pointList = new List<SpatialPoint>(16);
							pointListByPartDictionary.Add(partKey, pointList);
							partKey++;
						}

						pointList.Add(spatialPoint);
					}
				}
			}

			// A marker after the last points leaves an empty final shape; it is removed so the
			// count passed to Open matches the shapes written.
			if (pointListByPartDictionary.Count == 0)
			{
				shapeDictionary.Remove(shapeKey);
			}

			ShapeWriter shapeWriter = new ShapeWriter();
			shapeWriter.Open(filePathName, false, shapeDictionary.Count);

			foreach (KeyValuePair<int, Dictionary<int, List<SpatialPoint>>> partKeyPair in shapeDictionary)
			{
				Dictionary<int, List<SpatialPoint>> tempPointListByPartDictionary = partKeyPair.Value;
				shapeWriter.WriteShape(tempPointListByPartDictionary.Count);

				foreach (KeyValuePair<int, List<SpatialPoint>> tempPartKeyPair in tempPointListByPartDictionary)
				{
					List<SpatialPoint> tempPointList = tempPartKeyPair.Value;
					shapeWriter.WritePart(tempPointList.Count);

					foreach (SpatialPoint spatialPoint in tempPointList)
					{
						shapeWriter.WritePoint(spatialPoint);
					}
				}
			}
			shapeWriter.Close();
		}

		/// <summary>
		/// Writes all points as one part of one shape in cursor order, with slope 0 where the slope
		/// value is null or invalid.
		/// </summary>
		private static void ExportSinglePartMultiPoints(string filePathName,
		                                                ISpatialShapeLayer shapeLayer,
		                                                ref ISpatialValueDouble slope)
		{
			List<SpatialPoint> pointList = new List<SpatialPoint>();

			shapeLayer.ResetShapeCursor();
			while (shapeLayer.MoveToNextShape())
			{
				IShape shape = shapeLayer.CurrentShape;
				shape.ResetPartCursor();
				while (shape.MoveToNextPart())
				{
					IPart part = shape.CurrentPart;
					part.ResetPointCursor();
					while (part.MoveToNextPoint())
					{
						IPoint point = part.CurrentPoint;

						double currentSlope = 0;
						if (slope != null && slope.IsValid())
						{
							currentSlope = slope.Value;
						}

						SpatialPoint spatialPoint = new SpatialPoint(point.X.TargetValue,
						                                             point.Y.TargetValue,
						                                             (float) currentSlope);
						pointList.Add(spatialPoint);
					}
				}
			}

			ShapeWriter shapeWriter = new ShapeWriter();
			shapeWriter.Open(filePathName, false, 1);
			shapeWriter.WriteShape(1);
			shapeWriter.WritePart(pointList.Count);
			foreach (SpatialPoint spatialPoint in pointList)
			{
				shapeWriter.WritePoint(spatialPoint);
			}
			shapeWriter.Close();
		}

		/// <summary>
		/// Writes geometry one-to-one: each shape's part count and each part's point count come
		/// from the layer, so the file mirrors the layer's structure before the columns follow.
		/// </summary>
		private static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, DataPlaneDefinition[] dataPlaneDefinitions, bool processSlope, ref ISpatialValue slope, GetSlopeValue slopeExtractor)
		{
			ShapeWriter shapeWriter = new ShapeWriter();
			shapeWriter.Open(filePathName, false, shapeLayer.ShapeCount);

			shapeLayer.ResetShapeCursor();

			while (shapeLayer.MoveToNextShape())
			{
				// True only for the first point of a shape, across all its parts, so the
				// byte-array extractor opens one reader per shape and reads on through every part.
				bool isNewShape = true;
				IShape shape = shapeLayer.CurrentShape;
				shapeWriter.WriteShape(shape.PartCount);
				shape.ResetPartCursor();

				while (shape.MoveToNextPart())
				{
					IPart part = shape.CurrentPart;
					shapeWriter.WritePart(part.Count);
					part.ResetPointCursor();

					while (part.MoveToNextPoint())
					{
						IPoint point = part.CurrentPoint;
						// With target unit set to the source unit, TargetValue returns the
						// coordinate unconverted.
						point.X.TargetUnitOfMeasure = point.X.SourceUnitOfMeasure;
						point.Y.TargetUnitOfMeasure = point.Y.SourceUnitOfMeasure;
						SpatialPoint spatialPoint;
						if (processSlope)
						{
							// The extractor runs only when processSlope is set; otherwise slope is
							// 0 and no byte-array reader is opened.
							float currentSlope = slopeExtractor(slope, isNewShape);
							spatialPoint = new SpatialPoint(point.X.TargetValue, point.Y.TargetValue, currentSlope);
						}
						else
						{
							spatialPoint = new SpatialPoint(point.X.TargetValue, point.Y.TargetValue, 0f);
						}
						shapeWriter.WritePoint(spatialPoint);
						isNewShape = false;
					}
				}
			}
			// The shape writer is closed before a column writer opens the same path.
			shapeWriter.Close();

			if (dataPlaneDefinitions != null)
			{
				ColumnWriter columnWriter = new ColumnWriter();
				columnWriter.Open(filePathName, false, dataPlaneDefinitions.Length);

				foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
				{
					columnWriter.WriteColumn(dataPlaneDefinition.ColumnID,
					                         dataPlaneDefinition.SpatialColumnType,
					                         shapeLayer.ShapeCount);

					shapeLayer.ResetShapeCursor();
					while (shapeLayer.MoveToNextShape())
					{
						dataPlaneDefinition.WriteShapeValue(columnWriter);
					}
				}
				columnWriter.Close();
			}
		}
	}
}
