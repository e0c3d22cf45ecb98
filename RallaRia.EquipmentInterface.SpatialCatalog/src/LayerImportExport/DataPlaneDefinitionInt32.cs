/*
 * Stores integer spatial values in a one-byte column, so only 0 to 255 can be written. Raster
 * import fills the grid in row-major order. Shape import reads one record per call and reports
 * whether one was found. Shape export writes the value, or 255 for an invalid value.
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
	public class DataPlaneDefinitionInt32 : DataPlaneDefinition
	{
		public DataPlaneDefinitionInt32(string columnName) : base(columnName)
		{
		}

		protected override void ValidateSpatialValue()
		{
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
			// Rows run outer and columns inner, with one record read per cell, so a 2 by 5 grid
			// reads 10 records.
			for (int rowIndex = 0; rowIndex < spatialRasterGridLayer.Rows; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < spatialRasterGridLayer.Columns; columnIndex++)
				{
					SpatialRowValue row = columnReader.ReadRow();
					spatialRasterLayer.SetCurrentCell(columnIndex, rowIndex);
					// Raster import and shape import both read the 8-bit slot.
					spatialValue.Value = (int)row.UInt8_T_Val;
				}
			}
		}

		public override bool ImportShapeData(ColumnReader columnReader)
		{
			ISpatialValueInt32 spatialValue = (ISpatialValueInt32) SpatialValue;
			SpatialRowValue spatialRowValue = columnReader.ReadRow();
			// A null record marks the end of the data: the value is set invalid and false is
			// returned.
			if (spatialRowValue != null)
			{
				spatialValue.Value = (int)spatialRowValue.UInt8_T_Val;
				return true;
			}
			spatialValue.SetInvalid();
			return false;
		}

		public override void WriteShapeValue(ColumnWriter writer)
		{
			ValidateSpatialValue();
			// 255 is the fallback written when the value is invalid or is not an
			// ISpatialValueInt32.
			int invalidEnum = ((Int32)(byte.MaxValue));
			Int32 value = Convert.ToInt32(invalidEnum);
			ISpatialValueInt32 spatialValueInt32;
			if (SpatialValue.IsValid())
			{
				spatialValueInt32 = SpatialValue as ISpatialValueInt32;
				if (spatialValueInt32 != null)
				{
					// Values below 0, such as -1, are reported as a range error in the same way as
					// values above 255.
					if ((spatialValueInt32.Value > 255 || spatialValueInt32.Value < 0))
					{
						// Anything larger than 255 should result in an exception.
						ExceptionManager.Throw(new NotImplementedException(Strings.RangeError));
					}
					value = spatialValueInt32.Value;
				}
			}

			SpatialRowValue spatialRowValue = new SpatialRowValue();
			// A value from 0 to 255 passes through this cast unchanged; for example, 200 is
			// written as 200.
			spatialRowValue.UInt8_T_Val = (byte)value;
			writer.WriteRow(spatialRowValue);
		}

		public override SpatialColumnType SpatialColumnType
		{
			get { return SpatialColumnType.CT_U1; }
		}

	}

}
