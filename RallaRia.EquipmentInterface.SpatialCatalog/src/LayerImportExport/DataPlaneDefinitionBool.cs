/*
 * Maps a boolean spatial value to a one-byte column: false is stored as 0, true as 1, and any
 * nonzero byte reads back as true. Raster import walks the grid row by row and reads one record
 * per cell. Shape import is reported as unsupported.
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
	public class DataPlaneDefinitionBool : DataPlaneDefinition
	{
		public DataPlaneDefinitionBool(string columnName) : base(columnName)
		{
		}

		/// <summary>
		/// A null value passes this check. Only a value that is present and is not an
		/// ISpatialValueBool is reported.
		/// </summary>
		protected override void ValidateSpatialValue()
		{
			if ((InternalSpatialValue != null) && !(InternalSpatialValue is ISpatialValueBool))
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, "ISpatialValueBool", InternalSpatialValue.GetType())));
			}
		}

		public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
		{
			ISpatialValueBool spatialValue = (ISpatialValueBool) SpatialValue;
			// Rows are the outer loop and columns the inner one, and each cell consumes one
			// record. A grid of 3 rows by 4 columns therefore reads 12 records: row 0 columns 0 to
			// 3, then row 1, and so on.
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
			ExceptionManager.Throw(new NotImplementedException(string.Format(CultureInfo.CurrentCulture, Strings.MethodNotSupported, "ImportShapeData", "Bool")));
			return false;
		}

		public override void WriteShapeValue(ColumnWriter writer)
		{
			ValidateSpatialValue();
			ISpatialValueBool spatialValue = (ISpatialValueBool)SpatialValue;
			SpatialRowValue spatialRowValue = new SpatialRowValue();
			// True becomes 1 and false becomes 0 in the 8-bit slot, which raster import tests for
			// nonzero.
			spatialRowValue.UInt8_T_Val = spatialValue.Value ? (byte)1 : (byte)0;
			writer.WriteRow(spatialRowValue);
		}

		public override SpatialColumnType SpatialColumnType
		{
			get { return SpatialColumnType.CT_U1; }
		}
	}
}
