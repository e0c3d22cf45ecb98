/*
 * Stores integer spatial values, typed as ISpatialValueInt32, in a two-byte column. Raster import
 * fills the grid in row-major order from the 16-bit slot. Shape import reads one record per call
 * and turns 65535 back into an invalid value. Shape export accepts values from 0 to 5999 and
 * writes 65535 for an invalid value.
 */
using System;
using System.Globalization;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.Exceptions;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using RallaRia.SpatialII;
using ISpatialValueBool = RallaRia.GISGeneral.Interfaces.ISpatialValueBool;
using ISpatialValueInt32 = RallaRia.GISGeneral.Interfaces.ISpatialValueInt32;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
	public class DataPlaneDefinitionInt64 : DataPlaneDefinition
	{
		public DataPlaneDefinitionInt64(string columnName) : base(columnName)
		{
		}

		protected override void ValidateSpatialValue()
		{
			// Only a value that is present and is not an ISpatialValueInt32 is reported; a null
			// value passes.
			if ((InternalSpatialValue != null) && !(InternalSpatialValue is ISpatialValueInt32))
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, "ISpatialValueInt32", InternalSpatialValue.GetType())));
			}
		}

		public override void ImportRasterData(ColumnReader columnReader, 
		                                      SpatialRasterGridLayer spatialRasterGridLayer, 
		                                      DefRasterGridLayer spatialRasterLayer)
		{
			ISpatialValueInt32 spatialValue = (ISpatialValueInt32) SpatialValue;
			// One record is read per cell, with rows outer and columns inner, so a 4 by 3 grid
			// reads 12 records.
			for (int rowIndex = 0; rowIndex < spatialRasterGridLayer.Rows; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < spatialRasterGridLayer.Columns; columnIndex++)
				{
					SpatialRowValue row = columnReader.ReadRow();
					spatialRasterLayer.SetCurrentCell(columnIndex, rowIndex);
					// Raster import and shape import both read the 16-bit slot.
					spatialValue.Value = Convert.ToInt32(row.UInt16_T_Val);
				}
			}
		}

		public override bool ImportShapeData(ColumnReader columnReader)
		{
			ISpatialValueInt32 spatialValue = (ISpatialValueInt32) SpatialValue;
			SpatialRowValue spatialRowValue = columnReader.ReadRow();
			if (spatialRowValue != null)
			{
				// 65535 marks an invalid value: it sets the value invalid but still returns true,
				// because a record was read. For example, 120 becomes 120 and 65535 becomes
				// invalid.
				if (spatialRowValue.UInt16_T_Val == UInt16.MaxValue)
					spatialValue.SetInvalid();
				else
					spatialValue.Value = Convert.ToInt32(spatialRowValue.UInt16_T_Val);
				return true;
			}
			// Only a null record, meaning there is no more data, returns false.
			spatialValue.SetInvalid();
			return false;
		}

		public override void WriteShapeValue(ColumnWriter writer)
		{
			ValidateSpatialValue();
			// Invalid values are written as 65535, which lies outside the accepted range of 0 to
			// 5999, so it reads back as an invalid value.
			int invalidEnum = ((Int32)(UInt16.MaxValue));
			Int32 value = Convert.ToInt32(invalidEnum);
			ISpatialValueInt32 spatialValueInt32;
			if (SpatialValue.IsValid())
			{
				spatialValueInt32 = SpatialValue as ISpatialValueInt32;
				if (spatialValueInt32 != null)
				{
					// The range check applies only to valid ISpatialValueInt32 values. Negative
					// values such as -1 are reported in the same way as 6000.
					if ((spatialValueInt32.Value > 5999 || spatialValueInt32.Value < 0))
					{
						// Anything larger than 5999 should result in an exception.
						ExceptionManager.Throw(new NotImplementedException(Strings.RangeError));
					}
					value = spatialValueInt32.Value;
				}
			}

			SpatialRowValue spatialRowValue = new SpatialRowValue();
			// The slot is filled through a 64-bit conversion; the value is at most 65535, so
			// nothing is lost.
			spatialRowValue.UInt16_T_Val = Convert.ToInt64(Convert.ToInt32(value));
			writer.WriteRow(spatialRowValue);
		}

		public override SpatialColumnType SpatialColumnType
		{
			get { return SpatialColumnType.CT_U2; }
		}

	}

}
