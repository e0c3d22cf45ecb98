/*
 * Maps a boolean spatial value to a one-byte column and back. Export writes 1 for true and 0 for
 * false, and both raster and shape import treat any nonzero byte as true. Raster import fills the
 * grid cell by cell, and shape import reads one record per call and reports whether one was found.
 */
using System;
using System.Globalization;

using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.Exceptions;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using RallaRia.SpatialII;
using ISpatialValueBool = RallaRia.GISGeneral.Interfaces.ISpatialValueBool;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{

	public class DataPlaneDefintionBool : DataPlaneDefinition
	{

		public override SpatialColumnType SpatialColumnType
		{
			get { return SpatialColumnType.CT_U1; }
		}

		/// <summary>
		/// A null value passes this check; only a present value that is not an ISpatialValueBool is
		/// reported.
		/// </summary>
		protected override void ValidateSpatialValue()
		{
			if ((InternalSpatialValue != null) && !(InternalSpatialValue is ISpatialValueBool))
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, "ISpatialValueBool", InternalSpatialValue.GetType())));
			}
		}

		public DataPlaneDefintionBool (string columnName) : base(columnName)
		{
		}

		public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
		{
			ISpatialValueBool spatialValue = (ISpatialValueBool) SpatialValue;
			// Rows run outer and columns inner, with one record read per cell, so Rows times
			// Columns records are read.
			for (int rowIndex = 0; rowIndex < spatialRasterGridLayer.Rows; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < spatialRasterGridLayer.Columns; columnIndex++)
				{
					SpatialRowValue row = columnReader.ReadRow();
					spatialRasterLayer.SetCurrentCell(columnIndex, rowIndex);
					spatialValue.Value = row.UInt8_T_Val != 0;
				}
			}
		}

		public override bool ImportShapeData(ColumnReader columnReader)
		{
			ISpatialValueBool spatialValue = (ISpatialValueBool) SpatialValue;
			SpatialRowValue spatialRowValue = columnReader.ReadRow();
			// A null record ends the data: the value is set invalid and false is returned.
			if (spatialRowValue != null)
			{
				spatialValue.Value = spatialRowValue.UInt8_T_Val != 0;
				return true;
			}
			spatialValue.SetInvalid();
			return false;
		}

		public override void WriteShapeValue(ColumnWriter writer)
		{
			ValidateSpatialValue();
			ISpatialValueBool spatialValue = (ISpatialValueBool)SpatialValue;
			SpatialRowValue spatialRowValue = new SpatialRowValue();
			// True becomes 1 and false becomes 0, written to the SInt8_T_Val slot.
			spatialRowValue.SInt8_T_Val = spatialValue.Value ? (byte)1 : (byte)0;
			writer.WriteRow(spatialRowValue);
		}
	}
}
