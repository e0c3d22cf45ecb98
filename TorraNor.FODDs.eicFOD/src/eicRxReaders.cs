using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;

using RallaRia.EquipmentInterface.SpatialCatalog;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.GISGeneral.Interfaces;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.eicFOD
{
	/// <summary>
	/// Collects the prescriptions of field folders (their ExportOnly.SpatialCatalog) and writes each
	/// one as an ESRI shapefile beside its catalog: one square a grid cell inside the prescription,
	/// with the cell's rate in the column "Rate". eicSetupReader reads the catalog of every field it
	/// reads; the GS2 Setup Reader reads one folder's.
	/// </summary>
	public class eicRxReaders
	{
		const string EXPORT_CATALOG		= "ExportOnly.SpatialCatalog";
		const string WGS84				= "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]";

		IfoCallBack					_callback	= null;
		List<string>				_folders	= new List<string>();
		List<PrescriptionLayer>		_layers		= new List<PrescriptionLayer>();

		public eicRxReaders()
			{
			}

		/// <summary>
		/// Receives the progress of ConvertToShapefiles: one step a prescription.
		/// </summary>
		public IfoCallBack Callback
			{
			get
				{
				return _callback;
				}
			set
				{
				_callback = value;
				}
			}

		/// <summary>
		/// Adds the prescriptions of folder\ExportOnly.SpatialCatalog. A folder without that
		/// catalog adds nothing, and a catalog that cannot be read is skipped.
		/// </summary>
		public void ReadOneCatalog(string folder)
			{
			string catalogFile = Path.Combine(folder, EXPORT_CATALOG);
			if (!File.Exists(catalogFile))
				return;
			try
				{
				FieldExportCatalog catalog = new FieldExportCatalog(Guid.Empty);
				catalog.Fill(catalogFile);
				foreach (PrescriptionLayer layer in catalog.PrescriptionLayers)
					{
					_folders.Add(folder);
					_layers.Add(layer);
					}
				}
			catch (Exception ex)
				{
				Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
				}
			}

		/// <summary>
		/// Writes folder\name.shp (with .shx, .dbf and .prj) for every prescription read so far,
		/// named after the prescription. A prescription whose grid cannot be read is skipped; the
		/// callback can stop the run.
		/// </summary>
		public void ConvertToShapefiles()
			{
			if (_callback != null)
				_callback.StartProgress(FODM_ProgressTypes.FODM_CompletionProgress, 0, _layers.Count);
			for (int i = 0; i < _layers.Count; i++)
				{
				try
					{
					ConvertToShapefile(_folders[i], _layers[i]);
					}
				catch (Exception ex)
					{
					Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
					}
				if (_callback != null && !_callback.Progress(i + 1))
					break;
				}
			if (_callback != null)
				_callback.EndProgress();
			}

		private static void ConvertToShapefile(string folder, PrescriptionLayer layer)
			{
			// The grid holds a one-byte code a cell, and the prescription's table gives each code's rate.
			PrescriptionDataValue rx = layer.PrescriptionDataValue;
			string file = Path.Combine(folder, layer.FileName);
			ISpatialRasterLayer grid = RCDSpatialLayerImporter.ImportRasterLayer(file, null);
			ColumnReader codes = new ColumnReader();
			codes.Open(file);
			for (SpatialColumnDef column = codes.ReadColumn(); column.ColumnID != rx.DataPlaneID; column = codes.ReadColumn())
				codes.ReadRow();

			GeometryFactory factory = new GeometryFactory();
			List<IFeature> features = new List<IFeature>();
			double halfWidth = grid.CellWidth.SourceValue / 2.0;
			double halfHeight = grid.CellHeight.SourceValue / 2.0;
			for (int row = 0; row < grid.CellRowCount; row++)
				{
				for (int column = 0; column < grid.CellColumnCount; column++)
					{
					double rate;
					try
						{
						rate = rx[codes.ReadRow().UInt8_T_Val];
						}
					catch (NullReferenceException)
						{
						continue;	// a code the table doesn't hold lies outside the prescription
						}
					grid.SetCurrentCell(column, row);
					IPoint center = grid.CurrentCellCenter;
					double x = center.X.SourceValue;
					double y = center.Y.SourceValue;
					Polygon cell = factory.CreatePolygon(new Coordinate[] {
						new Coordinate(x - halfWidth, y - halfHeight), new Coordinate(x - halfWidth, y + halfHeight),
						new Coordinate(x + halfWidth, y + halfHeight), new Coordinate(x + halfWidth, y - halfHeight),
						new Coordinate(x - halfWidth, y - halfHeight) });
					AttributesTable attributes = new AttributesTable();
					attributes.Add("Rate", rate);
					features.Add(new Feature(cell, attributes));
					}
				}

			codes.Close();
			string name = layer.Name.Length > 0 ? layer.Name : Path.GetFileNameWithoutExtension(layer.FileName);
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			Shapefile.WriteAllFeatures(features, Path.Combine(folder, name + ".shp"), WGS84);
			}
	}
}
