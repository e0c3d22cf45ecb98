/*
 * Writes spatial layers out through ShapeWriter, RasterGridWriter and ColumnWriter. The two public
 * shape overloads differ only in how a slope is read for each point. One casts a double to float;
 * the other reads successive floats from a byte array that is reopened at each shape's first
 * point. Both wrap the reader in a GetSlopeValue delegate for the private worker. That worker
 * writes shapes, parts and points in nested, count-prefixed order, then writes one column per data
 * plane definition. ExportRasterLayer writes the grid extent in arcdeg and one value per cell for
 * each definition.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;
using System.IO;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
    public class RCDSpatialLayerExporter
    {
        #region Slope Handling Magic

        /// <summary>
        /// Called once for every point written; newShape is true only for the first point of each
        /// shape, across all its parts.
        /// </summary>
        private delegate float GetSlopeValue(ISpatialValue spatialValue, bool newShape);

        #endregion Slope Handling Magic


        public static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueDouble slope)
        {
            // The slope of the double case is read directly from the spatial value.
            GetSlopeValue doubleSlopeExtractor = delegate(ISpatialValue spatialValue, bool newShape)
            {
                // Each point gets the double's current value narrowed to float, and newShape is
                // ignored.
                return (float)(spatialValue as ISpatialValueDouble).Value;
            };

            ISpatialValue slopeSV = slope;
            ExportShapeLayer(filePathName, shapeLayer, dataPlaneDefinitions, spatialShapeLayerType, processSlope, ref slopeSV, doubleSlopeExtractor);
        }


        public static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueByteArray slope)
        {
            // Captured by the delegate below, so the open reader and its read position persist
            // from one point to the next.
            MemoryStream memoryStream = null;
            BinaryReader binaryReader = null;

            GetSlopeValue arraySlopeExtractor = delegate(ISpatialValue spatialValue, bool newShape)
            {
                ISpatialValueByteArray byteArray = spatialValue as ISpatialValueByteArray;

                // At a shape's first point the previous reader is closed and a new one is opened
                // over the byte array's current value, so each shape's bytes are read from the
                // start.
                if (newShape)
                {
                    // Close any previous memory->binaryReader
                    if (binaryReader != null)
                    {
                        binaryReader.Close();
                        binaryReader = null;
                    }

                    if (byteArray.IsValid())
                    {
                        memoryStream = new MemoryStream(byteArray.Value);
                        binaryReader = new BinaryReader(memoryStream);
                    }
                }

                if (binaryReader != null)
                {
                    // Reads the next four bytes as a float, so a shape with 5 points consumes 20
                    // bytes. A shorter array ends in EndOfStreamException from BinaryReader.
                    return binaryReader.ReadSingle();
                }

                // If the value was not valid at the shape's start there is no reader, so every
                // point of that shape gets slope 0.
                return 0;
            };

            // slopeSV is a local copy that the worker only reads, so the caller's slope variable
            // is left as it was.
            ISpatialValue slopeSV = slope;
            ExportShapeLayer(filePathName, shapeLayer, dataPlaneDefinitions, spatialShapeLayerType, processSlope, ref slopeSV, arraySlopeExtractor);
        }

        /// <summary>
        /// Method used to output the spatial raster grid layer and binary data files.
        /// </summary>
        /// <param name="filePathName"></param>
        /// <param name="rasterLayer"></param>
        /// <param name="dataPlaneDefinitions"></param>
        public static void ExportRasterLayer(string filePathName, ISpatialRasterLayer rasterLayer, DataPlaneDefinition[] dataPlaneDefinitions)
        {
            // write out the .dat files
            RasterGridWriter rasterGridWriter = new RasterGridWriter();
            ISpatialExtent extent = rasterLayer.Extent;
            // The four extent edges get arcdeg as their target unit before their TargetValue is
            // read for the grid extent.
            UnitOfMeasure arcdeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
            extent.North.TargetUnitOfMeasure = arcdeg;
            extent.South.TargetUnitOfMeasure = arcdeg;
            extent.East.TargetUnitOfMeasure = arcdeg;
            extent.West.TargetUnitOfMeasure = arcdeg;

            SpatialExtent gridExtent = new SpatialExtent(rasterLayer.Extent.North.TargetValue, rasterLayer.Extent.South.TargetValue, rasterLayer.Extent.East.TargetValue, rasterLayer.Extent.West.TargetValue);
            SpatialRasterGridLayer spatialRasterGridLayer = new SpatialRasterGridLayer((uint)rasterLayer.CellRowCount, (uint)rasterLayer.CellColumnCount, gridExtent);
            rasterGridWriter.Open(filePathName, spatialRasterGridLayer);

            // write out the .cls files
            ColumnWriter columnWriter = new ColumnWriter();
            columnWriter.Open(filePathName, false, dataPlaneDefinitions.Length);

            foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
            {
                // Each column is declared with rows times columns entries, matching the number of
                // values the nested loop writes; a 3 by 4 grid gives 12.
                columnWriter.WriteColumn(dataPlaneDefinition.ColumnID, dataPlaneDefinition.SpatialColumnType, rasterLayer.CellRowCount * rasterLayer.CellColumnCount);

                for (int h = 0; h < rasterLayer.CellRowCount; h++)
                {
                    for (int w = 0; w < rasterLayer.CellColumnCount; w++)
                    {
                        // SetCurrentCell takes the column first. The inner loop over columns makes
                        // values row-major, so for 2 rows and 3 columns the (w, h) order is (0,0),
                        // (1,0), (2,0), (0,1), (1,1), (2,1).
                        rasterLayer.SetCurrentCell(w, h);
                        
                        dataPlaneDefinition.WriteShapeValue(columnWriter);
                    }
                }
            }

            columnWriter.Close();

            rasterGridWriter.Close();
        }

        // Remember that the ISpatialValue slope we get passed might be either a double or 
        // byte array (depending on what the caller wants)
        private static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer,
                DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType,
                bool processSlope, ref ISpatialValue slope, GetSlopeValue slopeExtractor)
        {
            // write out the .sd files
            ShapeWriter shapeWriter = new ShapeWriter();
            // Shapes are written and the file closed before any column file is opened. The shape
            // count given here must equal the number of shapes the cursor visits.
            shapeWriter.Open(filePathName, false, shapeLayer.ShapeCount);

            shapeLayer.ResetShapeCursor();

            while (shapeLayer.MoveToNextShape())
            {
                bool newShape = true;

                IShape shape = shapeLayer.CurrentShape;
                // Each level writes its count before its members, so the part count and each point
                // count must match what the cursors return.
                shapeWriter.WriteShape(shape.PartCount);
                shape.ResetPartCursor();

                while (shape.MoveToNextPart())
                {
                    IPart part = shape.CurrentPart;
                    shapeWriter.WritePart(part.Count);
                    part.ResetPointCursor();

                    while (part.MoveToNextPoint())
                    {
                        IPoint p = part.CurrentPoint;
                        // The target unit is set to the source unit before TargetValue is read,
                        // unlike the raster path, which sets arcdeg.
                        p.X.TargetUnitOfMeasure = p.X.SourceUnitOfMeasure;
                        p.Y.TargetUnitOfMeasure = p.Y.SourceUnitOfMeasure;

                        SpatialPoint spatialPoint;
                        if (processSlope)
                        {
                            // The same slope object is passed for every point. With processSlope
                            // false the extractor is never called and z is written as 0.
                            float fSlope = slopeExtractor(slope, newShape);
                            spatialPoint = new SpatialPoint(p.X.TargetValue, p.Y.TargetValue, fSlope);
                        }
                        else
                        {
                            spatialPoint = new SpatialPoint(p.X.TargetValue, p.Y.TargetValue, 0);
                        }

                        shapeWriter.WritePoint(spatialPoint);
                        newShape = false;
                    }
                }
            }

            shapeWriter.Close();

            if (dataPlaneDefinitions != null)
            {
                ColumnWriter columnWriter = new ColumnWriter();
                columnWriter.Open(filePathName, false, dataPlaneDefinitions.Length);

                foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
                {
                    columnWriter.WriteColumn(dataPlaneDefinition.ColumnID, dataPlaneDefinition.SpatialColumnType, shapeLayer.ShapeCount);

                    // The cursor is rewound for every definition, so each column gets exactly one
                    // value per shape, matching the ShapeCount declared for it.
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
