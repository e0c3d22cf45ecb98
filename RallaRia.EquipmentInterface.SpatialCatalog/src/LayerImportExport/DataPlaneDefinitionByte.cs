/*
 * Moves byte spatial values between a one-byte column and a spatial value, in both raster and
 * shape form. Raster import fills the grid cell by cell in row-major order. Shape import reads a
 * single record per call and returns whether one was found. Shape export writes the value, or 255
 * when the value is invalid.
 */
using System;
using System.Globalization;

using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.Exceptions;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using RallaRia.SpatialII;
using ISpatialValueByte = RallaRia.GISGeneral.Interfaces.ISpatialValueByte;
using ISpatialValueBool = RallaRia.GISGeneral.Interfaces.ISpatialValueBool;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
	public class DataPlaneDefinitionByte : DataPlaneDefinition
	{
		public DataPlaneDefinitionByte(string columnName) : base(columnName)
		{
		}

		protected override void ValidateSpatialValue()
		{
			if ((InternalSpatialValue != null) && !(InternalSpatialValue is ISpatialValueByte))
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, "ISpatialValueByte", InternalSpatialValue.GetType())));
			}
		}

		public override void ImportRasterData(ColumnReader columnReader, 
		                                      SpatialRasterGridLayer spatialRasterGridLayer, 
		                                      DefRasterGridLayer spatialRasterLayer)
		{
			ISpatialValueByte spatialValue = (ISpatialValueByte) SpatialValue;
			// Each cell takes the next record, with rows outer and columns inner, so Rows times
			// Columns records are read.
			for (int rowIndex = 0; rowIndex < spatialRasterGridLayer.Rows; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < spatialRasterGridLayer.Columns; columnIndex++)
				{
					SpatialRowValue row = columnReader.ReadRow();
					spatialRasterLayer.SetCurrentCell(columnIndex, rowIndex);
					spatialValue.Value = row.UInt8_T_Val;
				}
			}
		}

		public override bool ImportShapeData(ColumnReader columnReader)
		{
			ISpatialValueByte spatialValue = (ISpatialValueByte) SpatialValue;
			SpatialRowValue spatialRowValue = columnReader.ReadRow();
			// A null record ends the data: the value is marked invalid and false is returned.
			// Otherwise the byte is copied and true is returned.
			if (spatialRowValue != null)
			{
				spatialValue.Value = spatialRowValue.UInt8_T_Val;
				return true;
			}
			spatialValue.SetInvalid();
			return false;
		}

		public override void WriteShapeValue(ColumnWriter writer)
		{
			ValidateSpatialValue();
			// 255 is written for an invalid value, and a valid value replaces it. For example, an
			// invalid value writes 255 and a valid 7 writes 7.
			int invalidEnum = ((int)(byte.MaxValue));
			int value = invalidEnum;
			ISpatialValueByte spatialValueByte;
			if (SpatialValue.IsValid())
			{
				spatialValueByte = (ISpatialValueByte)SpatialValue;
				value = spatialValueByte.Value;
			}

			SpatialRowValue spatialRowValue = new SpatialRowValue();
			spatialRowValue.UInt8_T_Val = Convert.ToByte(value);
			writer.WriteRow(spatialRowValue);
		}

		public override SpatialColumnType SpatialColumnType
		{
			get { return SpatialColumnType.CT_U1; }
		}
	}
}
