/*
 * Reads a polygon shapefile together with its .shx and .dbf companions, checks every argument, and
 * builds a ShapeLayer from one chosen rate column. That layer holds a data table of each polygon's
 * rate and WKB geometry, plus the distinct rates. From there the code either paints the polygons
 * into a colored bitmap or rasterizes them into a prescription layer that is exported through a
 * global Rx stream. Every Convert overload goes through ConvertShapeFile with bitmap mode off,
 * while GetRxInfo turns bitmap mode on and gets back the bitmap and its legend. GetAsBitmap fills
 * the bound and delta fields that LatLongToXY, GetRegion, the MBR and the extent read later, and
 * each conversion overwrites those fields on the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using RallaRia.Core;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.SpatialTools.Geometry;
using RallaRia.EIC.SpatialTools.GIS;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using DbaseFieldDescriptor = RallaRia.EIC.SpatialTools.GIS.DbaseFieldDescriptor;
using GisExtent = RallaRia.GISGeneral.GisExtent;
using CoordinateProjection = RallaRia.GISGeneral.CoordinateProjection;
using DefSpatialExtent = RallaRia.SpatialII.DefaultImplementation.DefSpatialExtent;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
  /// <summary>
  /// Converts a shapeFile to a Prescription Layer and BMP file
  /// </summary>
  internal class RxConverter : IRxConverter
  {
    /// <summary>
    /// The X Delta for all points for the prescription file.  This is an approximation.
    /// </summary>
    private double _delX;

    /// <summary>
    /// The Y Delta for all points for the prescription file.  This is an approximation.
    /// </summary>
    private double _delY;

    /// <summary>
    /// The minimum Latitude for all points for the prescription file.
    /// </summary>
    private double _minLat;

    /// <summary>
    /// The maximum Latitude for all points for the prescription file.
    /// </summary>
    private double _maxLat;

    /// <summary>
    /// The minimum Longitude for all points for the prescription file.
    /// </summary>
    private double _minLon;

    /// <summary>
    /// The maximum Longitude for all points for the prescription file.
    /// </summary>
    private double _maxLon;

    /// <summary>
    /// Builds the MBR, the Rx layer, the Rx data and the global stream in CreatePrescription;
    /// nothing here checks it for null.
    /// </summary>
    private readonly RcdModelFactory _factory;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="factory"></param>
    public RxConverter(RcdModelFactory factory)
    {
      _factory = factory;
    }

    /// <summary>
    /// Converts a  shape file to a prescription and save it using the shape file name to name it.
    /// </summary>
    /// <param name="path">The path to the shape file including the file name.</param>
    /// <param name="fileName">File name.</param>
    /// <param name="rxType">Type of the prescription.</param>
    /// <param name="rxColumnName">Name of the rx column.</param>
    /// <param name="lossOfGPSRate">Loss of GPS rate.</param>
    /// <param name="outOfFieldRate">Out of field rate.</param>
    /// <param name="unitOfMeasure">Unit of measure.</param>
    public void Convert(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGPSRate, double outOfFieldRate, string unitOfMeasure)
    {
      // The saved name is the shape file name without its extension, so "north40.shp" is saved as
      // "north40".
      Convert(path, fileName, rxType, rxColumnName, lossOfGPSRate, outOfFieldRate, unitOfMeasure, Path.GetFileNameWithoutExtension(fileName));
    }

    /// <summary>
    /// Converts an array of Shape files to a prescription and saves the Shape file name to name it.
    /// </summary>
    /// <param name="path">The path to the shape file including the file name.</param>
    /// <param name="fileNames">File names.</param>
    /// <param name="rxType">Type of the rx.</param>
    /// <param name="rxColumnName">Name of the rx column.</param>
    /// <param name="lossOfGPSRate">Loss of GPS rate.</param>
    /// <param name="outOfFieldRate">Out of field rate.</param>
    /// <param name="unitOfMeasure">Unit of measure.</param>
    public void Convert(string path, string[] fileNames, PrescriptionType rxType, string rxColumnName, double lossOfGPSRate, double outOfFieldRate, string unitOfMeasure)
    {
      // A null or empty array is rejected before any file is touched.
      if(fileNames == null)
      {
        throw new ArgumentNullException("fileNames");
      }
      if(fileNames.Length == 0)
      {
        throw new ArgumentException("filenames");
      }
      // Each file is converted and exported on its own under its own name, so an exception from
      // one file stops the files after it, while the ones before it are already saved.
      foreach(var shapeName in fileNames)
      {
        Convert(path, shapeName, rxType, rxColumnName, lossOfGPSRate, outOfFieldRate, unitOfMeasure);
      }
    }

    /// <summary>
    /// Converts a shape file to a prescription and saves it with a file name provided.
    /// </summary>
    /// <param name="path">The path to the shape file including the file name.</param>
    /// <param name="fileName">File name.</param>
    /// <param name="rxType">Type of the prescription.</param>
    /// <param name="rxColumnName">Name of the rx column.</param>
    /// <param name="lossOfGPSRate">Loss of GPS rate.</param>
    /// <param name="outOfFieldRate">Out of field rate.</param>
    /// <param name="unitOfMeasure">Unit of measure.</param>
    /// <param name="fileNameToSave">Name of the file to save.</param>
    public void Convert(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGPSRate, double outOfFieldRate, string unitOfMeasure, string fileNameToSave)
    {
      // Passing false makes CreatePrescription export the layer instead of returning a bitmap; on
      // this path the RxInfo it returns is null and is discarded.
      ConvertShapeFile(path, fileName, rxType, rxColumnName, lossOfGPSRate, outOfFieldRate, unitOfMeasure, false, fileNameToSave);
    }

    /// <summary>
    /// Gets the information for this shape file a prescription.
    /// </summary>
    /// <param name="path">The path to the shape file including the file name.</param>
    /// <param name="fileName">File name.</param>
    /// <param name="rxType">Type of the prescription.</param>
    /// <param name="rxColumnName">Name of the rx column.</param>
    /// <param name="lossOfGPSRate">Loss of GPS rate.</param>
    /// <param name="outOfFieldRate">Out of field rate.</param>
    /// <param name="unitOfMeasure">Unit of measure.</param>
    /// <returns>Prescription bitmap.</returns>
    public IRxInfo GetRxInfo(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGPSRate, double outOfFieldRate, string unitOfMeasure)
    {
      // Bitmap mode returns before anything is exported, so fileName is passed as the save name
      // only so that it passes the fileNameToSave checks.
      return ConvertShapeFile(path, fileName, rxType, rxColumnName, lossOfGPSRate, outOfFieldRate, unitOfMeasure, true, fileName);
    }

    private RxInfo ConvertShapeFile(string path, string fileName, PrescriptionType rxType, string rxColumnName, double lossOfGPSRate, double outOfFieldRate, string unitOfMeasure, bool getShapeFileAsBitmap, string fileNameToSave)
    {
      if(path == null)
      {
        throw new ArgumentNullException("path");
      }
      if(path == string.Empty)
      {
        throw new ArgumentException("path");
      }
      // Goes through FileSystem.Current, not System.IO directly, so the directory check uses
      // whatever file system that object supplies.
      if(!FileSystem.Current.DirectoryExists(path))
      {
        throw new DirectoryNotFoundException("path");
      }

      if(fileName == null)
      {
        throw new ArgumentNullException("fileName");
      }
      if(fileName == string.Empty)
      {
        throw new ArgumentException("filename");
      }
      string illegal;
      // fileName is a name relative to path, so path separators and other illegal characters are
      // rejected here before any path is combined.
      if(ModelUtil.ContainsIllegalFileNameChar(fileName, out illegal))
      {
        throw new ArgumentException("Illegal character(s) " + illegal + " in filename");
      }

      // Only Name and Extension of this FileInfo are used, to derive the companion file names.
      var shapeFileInfo = new FileInfo(fileName);
      // The three files must exist side by side: for "field.shp" it checks field.shp, field.shx
      // and field.dbf in path. Replace swaps every occurrence of the extension text in the name,
      // not only the last one.
      ModelUtil.VerifyIsFile(Path.Combine(path, fileName));
      ModelUtil.VerifyIsFile(Path.Combine(path, shapeFileInfo.Name.Replace(shapeFileInfo.Extension, ".shx")));
      ModelUtil.VerifyIsFile(Path.Combine(path, shapeFileInfo.Name.Replace(shapeFileInfo.Extension, ".dbf")));

      if(rxColumnName == null)
      {
        throw new ArgumentNullException("rxColumnName");
      }
      if(rxColumnName == string.Empty)
      {
        throw new ArgumentException("rxColumnName");
      }
      // Zero is a valid rate for loss of GPS and for out of field; only negative values are
      // refused.
      if(lossOfGPSRate < 0.0)
      {
        throw new ArgumentOutOfRangeException("lossOfGPSRate");
      }
      if(outOfFieldRate < 0.0)
      {
        throw new ArgumentOutOfRangeException("outOfFieldRate");
      }
      if(unitOfMeasure == null)
      {
        throw new ArgumentNullException("unitOfMeasure");
      }
      if(unitOfMeasure == string.Empty)
      {
        throw new ArgumentException("unitOfMeasure");
      }
      if(fileNameToSave == null)
      {
        throw new ArgumentNullException("fileNameToSave");
      }
      if(fileNameToSave == string.Empty)
      {
        throw new ArgumentException("fileNameToSave");
      }
      if(ModelUtil.ContainsIllegalFileNameChar(fileNameToSave, out illegal))
      {
        throw new ArgumentException("Illegal character(s) " + illegal + " in fileNameToSave");
      }

      // Get shape file information
      ShapeFile shapeFile = null;
      // Assigned only inside the try, so an exception there propagates after the finally block and
      // the return is never reached.
      RxInfo retVal;
      try
      {
        // Declared outside the try so that the finally block can close the file whether reading,
        // validation or export fails.
        shapeFile = new ShapeFile(Path.Combine(path, fileName), true);
        // Read the geometry and attribute table
        var geometryObjects = shapeFile.GetAllGeometries();
        // Project the geometry
        ProjectGeometry(geometryObjects, shapeFile);

        // Get shape file attributes and info
        var dict = new Dictionary<string, object>();
        // These four keys must match the exact spellings ShapeLayerBase reads, including
        // "LossofGPSRate"; the rates are stored as boxed doubles because that constructor unboxes
        // them with a double cast.
        dict.Add("RxName", shapeFileInfo.Name.Replace(shapeFileInfo.Extension, ""));
        dict.Add("OutOfFieldRate", outOfFieldRate);
        dict.Add("LossofGPSRate", lossOfGPSRate);
        dict.Add("RxColumn", rxColumnName);

        // GetRepresentation returns null for prescription types outside its four cases, and
        // GetUnitOfMeasure then looks the unit up in that representation.
        var representation = GetRepresentation(rxType);
        // Create layers using dbf information
        var shapeLayer = new ShapeLayer(dict, GetUnitOfMeasure(unitOfMeasure, representation), representation)
        {
          RxType = rxType
        };

        // GetDbaseFieldColumn falls back to a newly constructed descriptor when no field name
        // matches, and a zero Length here is treated as an unusable column that stops the
        // conversion.
        var dbasefieldColumn = GetDbaseFieldColumn(dict["RxColumn"].ToString(), shapeFile.DBaseFile.DbaseFieldColumns);
        if(dbasefieldColumn.Length == 0)
        {
          throw new ArgumentException("Invalid RxColumn");
        }

        // The data table must be assigned before GetDistinctRates runs, because the rates are read
        // from it.
        shapeLayer.PrescriptionSpatialDataTable = CreateDataTable(geometryObjects, dbasefieldColumn);
        shapeLayer.Rates = GetDistinctRates(shapeLayer, dbasefieldColumn);

        // More than 254 distinct values in the rate column abort the conversion before anything is
        // drawn or exported.
        if(shapeLayer.Rates.Count > 254)
        {
          throw new ArgumentOutOfRangeException("fileName", "Shape file contains more than 254 rates.");
        }

        retVal = CreatePrescription(shapeLayer, geometryObjects, getShapeFileAsBitmap, fileNameToSave);
      }
      finally
      {
        // Closing in finally releases the shape file even when validation, drawing or export
        // throws.
        if(shapeFile != null)
        {
          shapeFile.Close();
        }
      }
      return retVal;
    }

    private RxInfo CreatePrescription(ShapeLayer shapeLayer, GeometryObjects geometryObjects, bool getShapeFileAsBitmap, string fileNameToSave)
    {
      // The logical layer is opened with the legends first, and its grid later drives the cell
      // loop.
      var shapeRasterLayer = shapeLayer.GetLogicalLayer();
      shapeLayer.OpenLegends(shapeRasterLayer);
      // Must run before the MBR and extent are built below, because GetAsBitmap is what fills
      // _minLat, _maxLat, _minLon and _maxLon for this file.
      shapeLayer.ShapeBitmap = GetAsBitmap(geometryObjects, shapeLayer);

      if(getShapeFileAsBitmap)
      {
        return new RxInfo(shapeLayer.ShapeBitmap, shapeLayer.LegendColors);
      }

      // Note the argument order to CreateMBR: maximum latitude, minimum latitude, maximum
      // longitude, minimum longitude.
      var mbr = _factory.CreateMBR(_maxLat, _minLat, _maxLon, _minLon);
      var rfErid = shapeLayer.RxFieldErid;
      var rx = _factory.CreateRxLayer(fileNameToSave, rfErid, mbr, true);
      rx.LastModified = shapeLayer.LastModified;
      rx.GeometryType = GeometryType.RasterGrid;
      rx.FileName = fileNameToSave;

      var rxData = _factory.CreateRxData(shapeLayer.PrescriptionValue.ColumnName, shapeLayer.PrescriptionCropInputErid, shapeLayer.RxType);
      rxData.SourceUOM = shapeLayer.PrescriptionValue.SourceUnitOfMeasure.DomainID;
      rxData.TargetUOM = shapeLayer.PrescriptionValue.TargetUnitOfMeasure.DomainID;
      rxData.LossOfGpsRxRate = shapeLayer.LossOfGPSRate;
      rxData.OutOfFieldRxRate = shapeLayer.OutOfFieldRate;

      var eGisExtent = new GisExtent
                       {
                         XMax = _maxLon,
                         XMin = _minLon,
                         YMax = _maxLat,
                         YMin = _minLat
                       };

      // The extent is the union of all polygon bounding boxes found by GetLLMinMax, with X as
      // longitude and Y as latitude.
      shapeLayer.ShapeExtent = eGisExtent;
      shapeRasterLayer.EnsureOpened();
      var extents = shapeRasterLayer.UnprojectedLayerExtent;
      // RxRates holds each rate's SourceValue in the same order as shapeLayer.Rates.
      var rateList = new List<double>(shapeLayer.Rates.Count);
      foreach(var t in shapeLayer.Rates)
      {
        rateList.Add(t.SourceValue);
      }
      rxData.RxRates = rateList;
      var arcDegreesUOM = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
      // The new grid copies the logical layer's unprojected extent in arc degrees and its column
      // and row counts, so each cell matches one cell of the source layer.
      var newRasterLayer = new DefRasterGridLayer(new DefSpatialExtent
                                                  {
                                                    South = new BaseNumber(extents.YMin, arcDegreesUOM),
                                                    West = new BaseNumber(extents.XMin, arcDegreesUOM),
                                                    North = new BaseNumber(extents.YMax, arcDegreesUOM),
                                                    East = new BaseNumber(extents.XMax, arcDegreesUOM)
                                                  },
                                                  shapeRasterLayer.ColumnCount,
                                                  shapeRasterLayer.RowCount);

      // Writes through this value land in whichever cell of newRasterLayer is current, which is
      // why SetCurrentCell runs on every step of the loop.
      rxData.SpatialValue = newRasterLayer.AddSpatialValueInt32();

      rx.Data = rxData;

      // Start, MoveNext and End bracket a single pass over every cell of the logical layer.
      shapeRasterLayer.Start();
      while(shapeRasterLayer.MoveNext())
      {
        var currentColumn = shapeRasterLayer.CurrentColumn;
        var currentRow = shapeRasterLayer.CurrentRow;
        newRasterLayer.SetCurrentCell(currentColumn, currentRow);

        // Invalid cells are skipped after the cell is selected, so nothing is written to them and
        // they keep the grid's initial value.
        if(!shapeRasterLayer.IsCurrentCellValid)
        {
          continue;
        }
        else
        {
          ((ISpatialValueInt32)rxData.SpatialValue).Value = shapeRasterLayer.GetCurrentRateIndex();
        }
      }
      shapeRasterLayer.End();
      rx.RasterLayer = newRasterLayer;
      var globalStream = _factory.CreateGlobalRxStream(shapeLayer.RxFieldErid, fileNameToSave);
      globalStream.PrescriptionLayers = new List<IPrescriptionLayer>
                                        {
                                          rx
                                        };

      // The stream holds only this one layer and is saved under fileNameToSave; the null returned
      // next is the result of every non-bitmap call.
      globalStream.Export();
      return null;
    }

    /// <summary>
    /// Renders each polygon in its legend color onto a white bitmap, with pixels derived from the
    /// shared bounds.
    /// </summary>
    private Bitmap GetAsBitmap(GeometryObjects geometryObjects, ShapeLayer shapeLayer)
    {
      GetLLMinMax(geometryObjects);
      var retVal = CreateBitmap();
      var graphics = Graphics.FromImage(retVal);

      // Degrees per pixel: a longitude span of 0.01 over a 500-pixel width gives _delX = 0.00002,
      // so a point 0.005 east of _minLon lands at x = 250.
      _delX = (_maxLon - _minLon)/retVal.Width; // In arc degrees
      _delY = (_maxLat - _minLat)/retVal.Height; // In arc degrees

      _delX = (_delX < 0) ? (_delX*-1) : _delX;
      _delY = (_delY < 0) ? (_delY*-1) : _delY;

      double xMax, yMax;
      // Because LatLongToXY measures from the minimums, the minimum corner maps to (0, 0) and the
      // maximum corner to about (width, height).
      LatLongToXY(_maxLat, _maxLon, out xMax, out yMax);

      double xMin, yMin;
      LatLongToXY(_minLat, _minLon, out xMin, out yMin);
      graphics.Clear(Color.White);
      // The matrix flips the y axis so that higher latitudes appear nearer the top. With the
      // prepended translation a point (x, y) ends up at (x + xMin, yMax - y), so y = yMax draws at
      // row 0 and y = 0 at the bottom row.
      var m = new System.Drawing.Drawing2D.Matrix(1.0f, 0.0f, 0.0f, -1.0f, 0.0f, 0.0f);
      // Translate x value (by xMin) and y value (by yMax)
      m.Translate((float)xMin, -1.0f*(float)yMax);
      graphics.Transform = m;

      foreach(MyPolygon polygon in geometryObjects)
      {
        // Polygons whose rings all have fewer than three vertices yield no region and are not
        // drawn.
        var region = GetRegion(polygon);
        if(region == null)
        {
          continue;
        }
        // The attribute value is converted to double so it can look up the polygon's color in
        // LegendColors.
        var value = System.Convert.ToDouble(polygon.AttributeValues[shapeLayer.PrescriptionValue.ColumnName]);
        var color = shapeLayer.LegendColors[value];

        var solidBrush = new SolidBrush(color);
        graphics.FillRegion(solidBrush, region);
      }
      return retVal;
    }

    /// <summary>
    /// Computes the union of all polygon bounding boxes into the four bound fields; every element
    /// must be a MyPolygon for the foreach cast to succeed.
    /// </summary>
    private void GetLLMinMax(GeometryObjects geometryObjects)
    {
      var first = true;

      foreach(MyPolygon polygon in geometryObjects)
      {
        // The first polygon seeds all four bounds, so no sentinel values are needed; with no
        // polygons the fields keep their values from the previous conversion.
        if(first)
        {
          first = false;
          _minLat = polygon.BoundingBox.YMin;
          _maxLat = polygon.BoundingBox.YMax;
          _minLon = polygon.BoundingBox.XMin;
          _maxLon = polygon.BoundingBox.XMax;
        }
        else
        {
          if(polygon.BoundingBox.YMin < _minLat)
          {
            _minLat = polygon.BoundingBox.YMin;
          }

          if(polygon.BoundingBox.YMax > _maxLat)
          {
            _maxLat = polygon.BoundingBox.YMax;
          }

          if(polygon.BoundingBox.XMin < _minLon)
          {
            _minLon = polygon.BoundingBox.XMin;
          }

          if(polygon.BoundingBox.XMax > _maxLon)
          {
            _maxLon = polygon.BoundingBox.XMax;
          }
        }
      }
    }

    /// <summary>
    /// Sizes the bitmap from real distance: the height is the north-south span in meters along the
    /// western edge, and the width scales that by the longitude-to-latitude degree ratio.
    /// </summary>
    private Bitmap CreateBitmap()
    {
      var util = new CoordinateProjection();
      var x = 1.0;
      var height = (int)util.GetDistance(_minLat, _minLon, _maxLat, _minLon); // meters
      var width = (int)(((_maxLon - _minLon)/(_maxLat - _minLat))*height);

      var size = (double)width*(double)height;
      // Shrinks in steps of 0.5 until the size is at most 5 × 1024 × 1024 pixels. A span of 4000 m
      // with a ratio of 1.5 gives 6000 × 4000 at first, then the divisors 1.5, 2 and 2.5 give 1600
      // × 2400, which is 3,840,000 pixels, so each pixel covers about 2.5 m.
      while(size > (1024*1024*5))
      {
        x += .5;
        height = (int)(util.GetDistance(_minLat, _minLon, _maxLat, _minLon)/x); // meters
        width = (int)(((_maxLon - _minLon)/(_maxLat - _minLat))*height);
        size = (double)width*(double)height;
      }

      return new Bitmap(width, height);
    }

    /// <summary>
    /// Rings with fewer than 3 vertices cannot form an area and are ignored. Each later exterior
    /// ring is added to the region. Interior rings are cut out as holes.
    /// </summary>
    private Region GetRegion(MyPolygon polygon)
    {
      Region retVal = null;
      foreach(var ring in polygon.Exteriors)
      {
        if(ring.Vertices.Count <= 2)
        {
          continue;
        }
        var points = new List<PointF>();
        foreach(var point in ring.Vertices)
        {
          double x;
          double y;
          // Vertices store longitude in X and latitude in Y, so they are swapped into the lat, lon
          // order LatLongToXY expects.
          LatLongToXY(point.Y, point.X, out x, out y);
          points.Add(new PointF((float)x, (float)y));
        }

        if(points.Count > 0)
        {
          var gPath = new System.Drawing.Drawing2D.GraphicsPath();
          gPath.AddPolygon(points.ToArray());

          // The first usable exterior ring creates the region.
          if(retVal == null)
          {
            retVal = new Region(gPath);
          }
          else
          {
            retVal.Union(gPath);
          }
        }
      }

      foreach(var ring in polygon.Interiors)
      {
        if(ring.Vertices.Count <= 2)
        {
          continue;
        }
        var points = new List<PointF>();
        foreach(var point in ring.Vertices)
        {
          double x;
          double y;
          LatLongToXY(point.Y, point.X, out x, out y);
          points.Add(new PointF((float)x, (float)y));
        }

        if(points.Count <= 0)
        {
          continue;
        }
        var gPath = new System.Drawing.Drawing2D.GraphicsPath();
        gPath.AddPolygon(points.ToArray());

        // When no exterior ring was usable, the first usable interior ring starts the region
        // instead of being cut out, and later interior rings are excluded from it.
        if(retVal == null)
        {
          retVal = new Region(gPath);
        }
        else
        {
          retVal.Exclude(gPath);
        }
      }
      return retVal;
    }

    /// <summary>
    /// Method taken from Shape file view.
    /// </summary>
    /// <param name="lat">The lat.</param>
    /// <param name="lon">The lon.</param>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    private void LatLongToXY(double lat, double lon, out double x, out double y)
    {
      // Depends on _minLat, _minLon, _delX and _delY having been set by GetAsBitmap; the result is
      // in pixels, with y counted upward from the minimum latitude.
      y = (lat - _minLat)/_delY;
      x = (lon - _minLon)/_delX;
    }

    private void ProjectGeometry(GeometryObjects geos, ShapeFile prescriptionShapeFile)
    {
      // Without a projection file, every coordinate must lie within -180 to 180 and -90 to 90 to
      // be accepted as latitude and longitude; anything outside that range is rejected.
      if(prescriptionShapeFile.ProjectionFile == null)
      {
        if(geos.CheckCoordinateRange(-180, 180, -90, 90))
        {
          return;
        }
        throw new ArgumentException("Unsupported Coordinate System");
      }
    }

    /// <summary>
    /// Exact, case-sensitive match on the field name, and the first match wins.
    /// </summary>
    private static DbaseFieldDescriptor GetDbaseFieldColumn(string fieldName, IEnumerable<DbaseFieldDescriptor> dbaseColumns)
    {
      var dbaseField = new DbaseFieldDescriptor();
      foreach(var column in dbaseColumns)
      {
        if(column.FieldName != fieldName)
        {
          continue;
        }
        dbaseField = column;
        break;
      }
      return dbaseField;
    }

    private DataTable CreateDataTable(GeometryObjects geos, DbaseFieldDescriptor attribute)
    {
      var dataTable = new DataTable();
      // The table has exactly two columns: the rate attribute with its dBase type at index 0, and
      // the geometry as WKB bytes at index 1.
      dataTable.Columns.Add(attribute.FieldName, attribute.FieldType);
      var geometryColumn = new DataColumn("Geometry", typeof(byte[]));
      dataTable.Columns.Add(geometryColumn);

      var writer = new WKBFormat();

      dataTable.BeginLoadData();
      foreach(GeometryObject geo in geos)
      {
        var row = new object[dataTable.Columns.Count];
        int i;
        // The loop copies only column 0, the rate attribute, and leaves i at 1 for the geometry
        // slot filled next.
        for(i = 0; i < 1; i++)
        {
          row[i] = geo.AttributeValues[dataTable.Columns[i].ColumnName];
        }
        row[i] = writer.WriteGeometryObject(geo);
        // Passing true accepts each row as loaded, and the surrounding BeginLoadData and
        // EndLoadData suspend notifications while rows are added.
        dataTable.LoadDataRow(row, true);
      }
      dataTable.EndLoadData();
      return dataTable;
    }

    private List<VariableNumber> GetDistinctRates(ShapeLayer shapeLayer, DbaseFieldDescriptor dbasefieldColumn)
    {
      // ToTable with distinct set to true keeps one row per value in the first-seen order, so the
      // values 100, 150, 100 and 200 give the three rates 100, 150 and 200.
      var dataTable = shapeLayer.PrescriptionSpatialDataTable.DefaultView.ToTable(true, new[]
                                                                                       {
                                                                                         dbasefieldColumn.FieldName
                                                                                       });
      var retVal = new List<VariableNumber>();
      foreach(DataRow row in dataTable.Rows)
      {
        var type = shapeLayer.PrescriptionSpatialDataTable.Columns[dbasefieldColumn.FieldName].DataType;
        object o = row[0];

        // Only double and float columns are turned into VariableNumber values, and a float is
        // widened to double first; each rate carries the layer's representation and unit of
        // measure.
        if(type == typeof(double) || type == typeof(float))
        {
          if(row[0] != null)
          {
            double value;
            if(type == typeof(double))
            {
              value = (double)o;
            }
            else
            {
              value = (float)o;
            }

            o = new VariableNumber(shapeLayer.RxRepresentation, new BaseNumber(value, shapeLayer.RxUnitOfMeasure));
          }
          else
          {
            o = null;
          }
        }
        retVal.Add((VariableNumber)o);
      }
      return retVal;
    }

    private VariableRepresentation GetRepresentation(PrescriptionType prescriptionType)
    {
      VariableRepresentation rep = null;
      // The four supported prescription types map to fixed representation indices, and any other
      // type leaves rep null.
      switch(prescriptionType)
      {
        case PrescriptionType.ApplicationByVolume:
          rep = RepresentationManager.Instance.Representations[50] as VariableRepresentation;
          break;
        case PrescriptionType.ApplicationByMass:
          rep = RepresentationManager.Instance.Representations[46] as VariableRepresentation;
          break;
        case PrescriptionType.SeedingByRate:
          rep = RepresentationManager.Instance.Representations[60] as VariableRepresentation;
          break;
        case PrescriptionType.SeedingByMass:
          rep = RepresentationManager.Instance.Representations[56] as VariableRepresentation;
          break;
      }
      return rep;
    }

    private UnitOfMeasure GetUnitOfMeasure(string domainid, VariableRepresentation representation)
    {
      UnitOfMeasure uom = null;
      // An exact DomainID match among the representation's defaults is preferred over any
      // unit-system preference.
      foreach(UnitOfMeasurePreference preference in representation.UnitOfMeasureDefaults)
      {
        if(preference.UnitOfMeasure.DomainID != domainid)
        {
          continue;
        }
        uom = preference.UnitOfMeasure;
        break;
      }

      if(uom == null)
      {
        // Falls back to each unit system's preference set for this representation, skipping
        // systems that have none; the first one holding domainid wins.
        foreach(UnitOfMeasureSystem system in UnitSystemManager.Instance.UnitOfMeasureSystems)
        {
          var uomPreferences = representation.UnitOfMeasurePreferences[system];
          if(uomPreferences == null)
          {
            continue;
          }
          var preference = (UnitOfMeasurePreference)uomPreferences[domainid];

          if(preference == null)
          {
            continue;
          }
          uom = preference.UnitOfMeasure;
          break;
        }
      }
      // An ArgumentException is thrown when neither search finds the domain ID.
      if(uom == null)
      {
        throw new ArgumentException("Invalid Domain ID");
      }
      return uom;
    }
  }
}
