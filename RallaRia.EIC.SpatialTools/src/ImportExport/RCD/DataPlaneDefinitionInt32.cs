/*
 * Maps an int spatial value onto a one-byte CT_U1 column, so only 0 to 255 can be stored. Imports
 * widen the unsigned 8-bit field to int, either once per grid cell for rasters or once per shape
 * row. The value is marked invalid when no shape row is left. Export checks the value's type,
 * writes 255 for an invalid value, and throws for a valid value outside 0 to 255.
 */
using System;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD 
{
    public class DataPlaneDefinitionInt32 : DataPlaneDefinition
    {
        public DataPlaneDefinitionInt32(string columnName)
            : base(columnName)
        {
            
        }

        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null)
            {
                if ((InternalSpatialValue is ISpatialValueInt32) == false)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueInt32", InternalSpatialValue.GetType()));
                }
            }
        }

        #region DataPlaneDefinition Members

        /// <summary>
        /// One row is read per cell, walking rows in order with x fastest, so the column must
        /// supply Rows × Columns rows.
        /// </summary>
        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            ISpatialValueInt32 spatialValueInt32 = (ISpatialValueInt32)this.SpatialValue;
            for (int y = 0; y < spatialRasterGridLayer.Rows; y++)
            {
                for (int x = 0; x < spatialRasterGridLayer.Columns; x++)
                {
                    SpatialRowValue spatialRowValue = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(x, y);
                    // Raster cells and shape rows both come from the 8-bit field.
                    spatialValueInt32.Value = spatialRowValue.UInt8_T_Val;
                }
            }
        }

        /// <summary>
        /// Returns true after setting the widened byte. On a null row it returns false and marks
        /// the value invalid.
        /// </summary>
        public override bool ImportShapeData(ColumnReader columnReader)
        {
            ISpatialValueInt32 spatialValueInt32 = (ISpatialValueInt32)SpatialValue;
            SpatialRowValue spatialRowValue = columnReader.ReadRow();
            if (spatialRowValue != null)
            {
                spatialValueInt32.Value = spatialRowValue.UInt8_T_Val;
                return true;
            }
            spatialValueInt32.SetInvalid();
            return false;
        }

        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            // 255 is written when the value is invalid. It is also a legal stored value, so a
            // valid 255 and an invalid value produce the same byte.
            int localWriteValue = 255;

            if (this.SpatialValue.IsValid())
            {
                ISpatialValueInt32 spatialValueInt32 = (ISpatialValueInt32)this.SpatialValue;
                if (spatialValueInt32 != null)
                {
                    // Only 0 to 255 fits the byte column. For example, 300 or -1 throws, while 255
                    // passes.
                    if (spatialValueInt32.Value > 255 || spatialValueInt32.Value < 0)
                    {
                        throw new NotImplementedException(SpatialTools.RangeError);
                    }
                    localWriteValue = spatialValueInt32.Value;
                }
            }
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            // The range check above keeps this cast lossless for valid values.
            spatialRowValue.UInt8_T_Val = (byte)localWriteValue;
            writer.WriteRow(spatialRowValue);
        }

        public override SpatialColumnType SpatialColumnType
        {
            get { return SpatialColumnType.CT_U1; }
        }

        #endregion
    }
}
