/*
 * Builds in-memory spatial layers from RCD layer files: shape layers made of shapes, parts and
 * points, and raster grid layers sized from the file header. For shapes, a ShapeReader first
 * supplies the geometry and, optionally, per-point slope, creating every layer shape in file
 * order. Then, if data plane definitions are given, a ColumnReader walks each column of the same
 * file and either hands it to the matching definition or skips its rows. For rasters the header is
 * read and its reader closed before the layer is built, and each column then holds rows times
 * columns values. Column handling depends on reading exactly one row per shape or per cell for
 * each skipped column, so the reader lands on the next column.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;

using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using RallaRia.SpatialUtilities;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.SpatialCatalog;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
    /// <summary>
    /// Summary description for RCDSpatialLayerImporter.
    /// </summary>
    public class RCDSpatialLayerImporter
    {
        #region Shape Layer Import Methods
        /// <summary>
        /// Geometry is read and the reader closed before data planes are attached, because data
        /// plane import walks the layer's existing shapes. slope receives a new double spatial
        /// value only when processSlope is true; otherwise the caller's reference comes back
        /// unchanged.
        /// </summary>
        public static ISpatialShapeLayer ImportShapeLayer(string filePathName, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueDouble slope)
        {
            ShapeReader shapeReader = OpenShapeReader(filePathName);
            DefShapeLayerBase defShapeLayer = CreateShapeLayer(spatialShapeLayerType);

            // With processSlope each source point becomes a separate one-point shape, so a source
            // shape with two parts of 3 and 2 points yields 5 layer shapes, and data plane import
            // then walks those 5.
            ReadPoints(shapeReader, defShapeLayer, processSlope, ref slope);

            // Null or empty definitions leave the layer with geometry only, and the column data in
            // the file is never opened.
            if ((dataPlaneDefinitions != null) && (dataPlaneDefinitions.Length > 0))
            {
                ProcessDataPlaneDefinitions(dataPlaneDefinitions, defShapeLayer, filePathName);
            }

            return (ISpatialShapeLayer) defShapeLayer;
        }

        /// <summary>
        /// In this variant slope holds one byte array per output shape, and convertPartsToShapes
        /// decides whether an output shape is a whole source shape or a single part of one.
        /// </summary>
        public static ISpatialShapeLayer ImportShapeLayer(string filePathName, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool convertPartsToShapes, bool processSlope, ref ISpatialValueByteArray slope)
        {
            ShapeReader shapeReader = OpenShapeReader(filePathName);
            DefShapeLayerBase defShapeLayer = CreateShapeLayer(spatialShapeLayerType);

            ReadPoints(shapeReader, defShapeLayer, convertPartsToShapes, processSlope, ref slope);

            if ((dataPlaneDefinitions != null) && (dataPlaneDefinitions.Length > 0))
            {
                ProcessDataPlaneDefinitions(dataPlaneDefinitions, defShapeLayer, filePathName);
            }

            return (ISpatialShapeLayer) defShapeLayer;
        }

        /// <summary>
        /// Every point becomes its own shape and an extra marker shape follows each source shape,
        /// so data plane import walks one shape per point plus one per source shape. slope is
        /// always replaced here with a new double spatial value.
        /// </summary>
        public static ISpatialShapeLayer ImportShapeLayerAsPoints(string filePathName, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, ref ISpatialValueDouble slope)
        {
            ShapeReader shapeReader = OpenShapeReader(filePathName);
            DefShapeLayerBase defShapeLayer = CreateShapeLayer(spatialShapeLayerType);

            ReadShapeAsPoints(shapeReader, defShapeLayer, ref slope);

            if ((dataPlaneDefinitions != null) && (dataPlaneDefinitions.Length > 0))
            {
                ProcessDataPlaneDefinitions(dataPlaneDefinitions, defShapeLayer, filePathName);
            }

            return (ISpatialShapeLayer) defShapeLayer;
        }

        /// <summary>
        /// Checks that the file header names a shape layer before any geometry is read; any other
        /// layer type is reported as an ArgumentException that names both the expected and the
        /// found type.
        /// </summary>
        private static ShapeReader OpenShapeReader(string filePathName)
        {
            ShapeReader shapeReader = new ShapeReader();
            shapeReader.Open(filePathName);

            if (shapeReader.SpatialHeader.LayerType != RallaRia.EquipmentInterface.SpatialProcessor.SpatialLayerType.SHAPE_LAYER_TYPE)
            {
                ExceptionManager.Throw(new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Strings.IncorrectFileType,
                    RallaRia.EquipmentInterface.SpatialProcessor.SpatialLayerType.SHAPE_LAYER_TYPE, shapeReader.SpatialHeader.LayerType)));
            }

            return shapeReader;
        }

        /// <summary>
        /// Picks the concrete layer class for the requested geometry type; all three kinds get the
        /// same units and a geographic source projection.
        /// </summary>
        private static DefShapeLayerBase CreateShapeLayer(SpatialShapeLayerType spatialShapeLayerType)
        {
            // Both units come from the unit system's "arcdeg" entry; the first is passed as the
            // point unit and the second as the double-value unit of the new layer.
            UnitOfMeasure uomPoint = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
            UnitOfMeasure uomDouble = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

            DefShapeLayerBase defShapeLayer = null;
            switch (spatialShapeLayerType)
            {
                case SpatialShapeLayerType.Point:
                    defShapeLayer = new DefPointShapeLayer(uomPoint, uomDouble);
                    break;
                case SpatialShapeLayerType.Polygon:
                    defShapeLayer = new DefPolygonShapeLayer(uomPoint, uomDouble);
                    break;
                case SpatialShapeLayerType.Line:
                    defShapeLayer = new DefLineShapeLayer(uomPoint, uomDouble);
                    break;
                // Any other enum value is reported through ExceptionManager.Throw, with the
                // value's name passed as the parameter name.
                default:
                    ExceptionManager.Throw(new ArgumentException(Strings.UnrecognizedShapeType, spatialShapeLayerType.ToString()));
                    break;
            }

            // Source coordinates are taken as geographic, matching the degree units above.
            defShapeLayer.SourceProjection = new GeographicProjection();
            return defShapeLayer;
        }

        /// <summary>
        /// Read the points from the shape reader. When the slope is processed every point
        /// becomes a shape of its own.
        /// </summary>
        /// <param name="shapeReader"></param>
        /// <param name="shapeLayer"></param>
        /// <param name="processSlope"></param>
        /// <param name="slope"></param>
        private static void ReadPoints(
            ShapeReader shapeReader, 
            DefShapeLayerBase shapeLayer, 
            bool processSlope,
            ref ISpatialValueDouble slope)
        {
            // In slope mode every point gets its own shape, part and point, and slope.Value is
            // assigned right after, once per point.
            if (processSlope)
            {
                slope = shapeLayer.AddSpatialValueDouble();

                while (shapeReader.ReadShape())
                {
                    while (shapeReader.ReadPart())
                    {
                        SpatialPoint point;

                        while ((point = shapeReader.ReadPoint()) != null)
                        {
                            IShape shape = shapeLayer.NewShape();
                            IPart part = shape.NewPart();
                            IPoint shapePoint = part.NewPoint();
                            shapePoint.SetXY(point.X, point.Y);
                            if (!Object.Equals(slope, null))
                            {
                                slope.Value = (double)point.Slope;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without slope the source structure is kept: one layer shape per source shape and
                // one part per source part.
                while (shapeReader.ReadShape())
                {
                    IShape shape = shapeLayer.NewShape();

                    while (shapeReader.ReadPart())
                    {
                        IPart part = shape.NewPart();

                        SpatialPoint point;
                        while ((point = shapeReader.ReadPoint()) != null)
                        {
                            IPoint shapePoint = part.NewPoint();
                            shapePoint.SetXY(point.X, point.Y);
                        }
                    }
                }
            }

            // The reader is closed after the last shape; data planes are read later through a
            // separate ColumnReader on the same path.
            shapeReader.Close();
        }

        /// <summary>
        /// Read the points from the shape reader, collecting the slope of each shape
        /// into a byte array.
        /// </summary>
        /// <param name="shapeReader"></param>
        /// <param name="shapeLayer"></param>
        /// <param name="convertPartsToShapes"></param>
        /// <param name="processSlope"></param>
        /// <param name="slope"></param>
        private static void ReadPoints(
            ShapeReader shapeReader, 
            DefShapeLayerBase shapeLayer, 
            bool convertPartsToShapes,
            bool processSlope,
            ref ISpatialValueByteArray slope)
        {
            // Without processSlope no byte-array value is added and slope keeps whatever the
            // caller passed; all slope writes below are then skipped.
            if (processSlope)
            {
                slope = shapeLayer.AddSpatialvalueByteArray();
            }

            MemoryStream memoryStream = null;
            BinaryWriter slopeWriter = null;

            // A fresh MemoryStream and BinaryWriter are made for each output shape, so slope bytes
            // never carry over from one shape to the next.
            while (shapeReader.ReadShape())
            {
                IShape shape = null;
                // Whole-shape mode: one layer shape per source shape, and every part of that
                // source shape is appended to it.
                if (convertPartsToShapes == false) 
                {
                    shape = shapeLayer.NewShape();
                    memoryStream = new MemoryStream();
                    slopeWriter = new BinaryWriter(memoryStream);
                }

                while (shapeReader.ReadPart())
                {
                    // Part mode: each source part starts a new one-part shape with a stream of its
                    // own.
                    if (convertPartsToShapes == true)
                    {
                        shape = shapeLayer.NewShape();
                        memoryStream = new MemoryStream();
                        slopeWriter = new BinaryWriter(memoryStream);
                    }

                    IPart part = shape.NewPart();

                    SpatialPoint point;
                    while ((point = shapeReader.ReadPoint()) != null)
                    {
                        IPoint shapePoint = part.NewPoint();
                        shapePoint.SetXY(point.X, point.Y);
                        
                        if (processSlope && !Object.Equals(slope, null))
                        {
                            // BinaryWriter appends the binary form of point.Slope, so the array
                            // for a shape of 3 points holds three such values in point order.
                            slopeWriter.Write(point.Slope);
                        }
                    }

                    // In part mode the bytes are stored at the end of each part; copying only
                    // memoryStream.Length bytes from GetBuffer drops the buffer's unused capacity.
                    if (convertPartsToShapes == true)
                    {
                        if (processSlope && !Object.Equals(slope, null))
                        {
                            byte[] bytes = new byte[memoryStream.Length];
                            Array.Copy(memoryStream.GetBuffer(), bytes, memoryStream.Length);
                            slope.Value = bytes;
                            slopeWriter.Close();
                        }
                    }
                }

                // In whole-shape mode the bytes are stored once all parts are read; rewinding to
                // position 0 is needed before Read because the writes left the position at the
                // end.
                if (convertPartsToShapes == false)
                {
                    if (processSlope && !Object.Equals(slope, null))
                    {
                        byte[] bytes = new byte[memoryStream.Length];
                        memoryStream.Position = 0;
                        memoryStream.Read(bytes, 0, (int) memoryStream.Length);
                        slope.Value = bytes;
                        slopeWriter.Close();
                    }
                }
            }

            shapeReader.Close();
        }

        /// <summary>
        /// Read each point from the shape reader as a shape of its own. After each source shape
        /// a point with invalid coordinates is added to mark where that shape ends.
        /// </summary>
        /// <param name="shapeReader"></param>
        /// <param name="shapeLayer"></param>
        /// <param name="slope"></param>
        private static void ReadShapeAsPoints(
            ShapeReader shapeReader, 
            DefShapeLayerBase shapeLayer,
            ref ISpatialValueDouble slope)
        {
            // Unlike ReadPoints, slope is always created here, and it is set once per point and
            // once per marker shape.
            slope = shapeLayer.AddSpatialValueDouble();

            while (shapeReader.ReadShape())
            {
                while (shapeReader.ReadPart())
                {
                    SpatialPoint point;

                    while ((point = shapeReader.ReadPoint()) != null)
                    {
                        // Each point gets a shape, part and point of its own, followed by its
                        // slope value.
                        IShape shape = shapeLayer.NewShape();
                        IPart part = shape.NewPart();
                        IPoint shapePoint = part.NewPoint();
                        shapePoint.SetXY(point.X, point.Y);
                        if (!Object.Equals(slope, null))
                        {
                            slope.Value = (double)point.Slope;
                        }
                    }
                }

                // After all parts of a source shape, one more single-point shape at (-999.9,
                // -999.9) with slope 999.9 is added; a source shape of 4 points thus yields 5
                // layer shapes.
                IShape shape1 = shapeLayer.NewShape();
                IPart part1 = shape1.NewPart();

                IPoint shapePoint1 = part1.NewPoint();
                shapePoint1.SetXY(-999.9, -999.9);
                if (!Object.Equals(slope, null))
                {
                    slope.Value = 999.9;
                }
            }

            shapeReader.Close();
        }

        /// <summary>
        /// Binds each definition to a new spatial value column on the layer, then streams the
        /// file's columns into those values, matching them by ColumnID.
        /// </summary>
        private static void ProcessDataPlaneDefinitions(
            DataPlaneDefinition[] dataPlaneDefinitions, 
            DefShapeLayerBase shapeLayer,
            string filePathName)
        {
            // DataPlaneDefintions may be in any order in the RCD file so we hash them for fast lookup.
            Hashtable dataPlaneHash = new Hashtable(16);

            // Let the data plane defintions know who to use when they import their data.
            foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
            {
                // Hashtable.Add throws ArgumentException if two definitions share a ColumnID.
                dataPlaneHash.Add(dataPlaneDefinition.ColumnID, dataPlaneDefinition);

                // The kind of spatial value added follows the definition's runtime type, and the
                // first matching branch wins.
                if (dataPlaneDefinition is DataPlaneDefinitionVariableRepresentation)
                {
                    DataPlaneDefinitionVariableRepresentation variableRepresentation = 
                        (DataPlaneDefinitionVariableRepresentation) dataPlaneDefinition;

                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueRepresentationNumber(
                        variableRepresentation.VariableRepresentation,
                        variableRepresentation.UomSource,
                        variableRepresentation.UomTarget);
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionDefinedTypeRepresentation)
                {
                    DataPlaneDefinitionDefinedTypeRepresentation definedType = 
                        (DataPlaneDefinitionDefinedTypeRepresentation)dataPlaneDefinition;

                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueDefinedType(
                        definedType.DefinedRepresentation);
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionNumber)
                {
                    DataPlaneDefinitionNumber number =
                        (DataPlaneDefinitionNumber) dataPlaneDefinition;

                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValue(
                        number.UomSource, number.UomTarget);
                }
                else if (dataPlaneDefinition is DataPlaneDefintionBool)
                {
                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueBool();
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionInt32)
                {
                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueInt32();
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionInt64)
                {
                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueInt32();
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionByte)
                {
                    dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueByte();
                }
                else
                {
                    // A definition of any unlisted type stops the import before the column file is
                    // opened, and the message names its type and ColumnID.
                    ExceptionManager.Throw(new ApplicationException(
                        string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedDataPlaneType,
                        dataPlaneDefinition.GetType(), dataPlaneDefinition.ColumnID)));
                }
            }

            // Open the RCD ColumnReader.
            ColumnReader columnReader = new ColumnReader();
            // The ColumnReader opens the same path the ShapeReader read, after the ShapeReader has
            // been closed.
            columnReader.Open(filePathName);

            while (true)
            {
                // ReadColumn returns null after the last column, which ends the loop.
                SpatialColumnDef spatialColumnDef = columnReader.ReadColumn();
                if (Object.Equals(spatialColumnDef, null))
                {
                    break;
                }

                if (dataPlaneHash.Contains(spatialColumnDef.ColumnID))
                {
                    DataPlaneDefinition dataPlaneDefinition = 
                        (DataPlaneDefinition) dataPlaneHash[spatialColumnDef.ColumnID];

                    // The cursor is reset for each column because every column is walked shape by
                    // shape from the first shape, and the previous column left the cursor past the
                    // last one.
                    shapeLayer.ResetShapeCursor();

                    while (shapeLayer.MoveToNextShape())
                    {
                        // Called with the cursor on each shape in turn, so a layer of 10 shapes
                        // makes 10 calls for this column.
                        dataPlaneDefinition.ImportShapeData(columnReader);
                    }
                }
                else
                {
                    // Columns with no matching definition are skipped by reading and discarding
                    // one row per shape, which leaves the reader at the next column.
                    shapeLayer.ResetShapeCursor();
                    while (shapeLayer.MoveToNextShape())
                    {
                        columnReader.ReadRow();
                    } 
                }
            }

            columnReader.Close();
        }
        #endregion Shape Layer Import Methods

        #region Raster Layer Import Methods
        /// <summary>
        /// Unlike shape import, no geometry is read; the layer is only an extent and a grid of
        /// cells that the data planes fill.
        /// </summary>
        public static ISpatialRasterLayer ImportRasterLayer(
            string filePathName, 
            DataPlaneDefinition[] dataPlaneDefinitions)
        {
            // The grid's extent, rows and columns come from the file header. The reader opened for
            // this is closed once the header is read.
            SpatialRasterGridLayer spatialRasterGridLayer = OpenRasterFile(filePathName);
            DefRasterGridLayer defRasterGridLayer = CreateNewRasterLayer(spatialRasterGridLayer);

            // Without definitions the returned grid has its size and extent but no values.
            if ((dataPlaneDefinitions != null) && (dataPlaneDefinitions.Length > 0))
            {
                ProcessRasterDataPlaneDefinitions(dataPlaneDefinitions, 
                    spatialRasterGridLayer, defRasterGridLayer, filePathName);
            }

            return defRasterGridLayer;
        }

        /// <summary>
        /// Returns only the header info; the reader is closed at once, and the data columns are
        /// read later by a ColumnReader on the same path.
        /// </summary>
        private static SpatialRasterGridLayer OpenRasterFile(string filePathName)
        {
            // The reader opens the path with the .fdShape extension added, so that is the file
            // that must exist.
            FileInfo rasterFile = new FileInfo(filePathName + ".fdShape");

            if (!rasterFile.Exists)
            {
                ExceptionManager.Throw(
                    new ArgumentException(string.Format(CultureInfo.CurrentCulture, 
                    Strings.FileDoesntExist, filePathName)));
            }

            RasterGridReader rasterGridFileReader = new RasterGridReader();
            // Open receives the path without the extension, as checked above.
            rasterGridFileReader.Open(filePathName);

            SpatialRasterGridLayer spatialRasterGridLayer = rasterGridFileReader.RasterGridInfo;
            rasterGridFileReader.Close();

            return spatialRasterGridLayer;
        }

        /// <summary>
        /// Converts the header's north, south, east and west bounds into degree numbers and sizes
        /// the grid from the header's column and row counts, cast to int.
        /// </summary>
        private static DefRasterGridLayer CreateNewRasterLayer(
            SpatialRasterGridLayer spatialRasterGridLayer)
        {
            ISpatialExtent extent = new DefSpatialExtent();
            UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
            // Arguments are passed to Set in the order north, south, east, west.
            extent.Set(new BaseNumber(spatialRasterGridLayer.RasterExtent.North, uom),
                       new BaseNumber(spatialRasterGridLayer.RasterExtent.South, uom),
                       new BaseNumber(spatialRasterGridLayer.RasterExtent.East, uom),
                       new BaseNumber(spatialRasterGridLayer.RasterExtent.West, uom));
            
            DefRasterGridLayer defRasterGridLayer = 
                new DefRasterGridLayer(extent, (int) spatialRasterGridLayer.Columns,
                (int) spatialRasterGridLayer.Rows);

            return defRasterGridLayer;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataPlaneDefinitions"></param>
        /// <param name="spatialRasterGridLayer"></param>
        /// <param name="spatialRasterLayer"></param>
        private static void ProcessRasterDataPlaneDefinitions(
            DataPlaneDefinition[] dataPlaneDefinitions, 
            SpatialRasterGridLayer spatialRasterGridLayer, 
            DefRasterGridLayer spatialRasterLayer,
            string filePathName)
        {
            // DataPlaneDefintions may be in any order in the RCD file so we hash them for fast lookup.
            Hashtable dataPlaneHash = new Hashtable(16);

            // Let the data plane defintions know who to use when they import their data.
            foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
            {
                // Duplicate ColumnIDs make Hashtable.Add throw.
                dataPlaneHash.Add(dataPlaneDefinition.ColumnID, dataPlaneDefinition);

                // Only number and variable-representation definitions get a raster spatial value;
                // bool, defined-type and Int32 definitions are reported as not supported.
                if (dataPlaneDefinition is DataPlaneDefinitionNumber)
                {
                    DataPlaneDefinitionNumber number =
                        (DataPlaneDefinitionNumber)dataPlaneDefinition;

                    dataPlaneDefinition.SpatialValue = spatialRasterLayer.AddSpatialValue(
                        number.UomSource, number.UomTarget);
                }
                else if (dataPlaneDefinition is DataPlaneDefintionBool)
                {
                    // Don't support this type yet!!
                    ExceptionManager.Throw(new NotImplementedException(Strings.BoolColumnsNotSupported));
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionDefinedTypeRepresentation)
                {
                    // Don't support the defined types yet!!
                    ExceptionManager.Throw(new NotImplementedException(Strings.DefinedTypesNotSupported));
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionInt32)
                {
                    // Don't support this type yet!!
                    ExceptionManager.Throw(new NotImplementedException(Strings.IntTypesNotSupported));
                }
                else if (dataPlaneDefinition is DataPlaneDefinitionVariableRepresentation)
                {
                    DataPlaneDefinitionVariableRepresentation variableRepresentation =
                        (DataPlaneDefinitionVariableRepresentation)dataPlaneDefinition;

                    dataPlaneDefinition.SpatialValue = spatialRasterLayer.AddSpatialValueRepresentationNumber(
                        variableRepresentation.VariableRepresentation,
                        variableRepresentation.UomSource,
                        variableRepresentation.UomTarget);
                }
            }

            // Open the RCD ColumnReader.
            ColumnReader columnReader = new ColumnReader();
            columnReader.Open(filePathName);


            while (true)
            {
                SpatialColumnDef spatialColumnDef = columnReader.ReadColumn();
                if (Object.Equals(spatialColumnDef, null))
                {
                    break;
                }

                if (dataPlaneHash.Contains(spatialColumnDef.ColumnID))
                {
                    DataPlaneDefinition dataPlaneDefinition = 
                        (DataPlaneDefinition) dataPlaneHash[spatialColumnDef.ColumnID];
                        // The definition reads this column's cells itself, given the header's row
                        // and column counts and the target grid.
                        dataPlaneDefinition.ImportRasterData(columnReader, spatialRasterGridLayer, spatialRasterLayer);
                }
                else
                {
                    // Unmatched columns are skipped by reading rows times columns rows, one per
                    // cell; a 100 by 200 grid discards 20,000 rows before the next ReadColumn.
                    for (int ii = 0; ii < spatialRasterGridLayer.Rows; ii++)
                    {
                        for (int jj = 0; jj < spatialRasterGridLayer.Columns; jj++)
                        {
                            columnReader.ReadRow();
                        }
                    }
                }
            }

            columnReader.Close();
        }
        #endregion Raster Layer Import Methods
    }
}
