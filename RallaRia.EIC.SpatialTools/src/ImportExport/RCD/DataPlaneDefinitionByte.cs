/*
 * Maps a byte spatial value to a one-byte CT_U1 column. Raster import copies the unsigned 8-bit
 * field into the value for every grid cell, and shape import does the same for one row per shape.
 * A missing shape row marks the value invalid. Export validates the value's type and then writes
 * the byte, or 255 when the value is invalid.
 */
using System;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD 
{
    public class DataPlaneDefinitionByte : DataPlaneDefinition
    {
        public DataPlaneDefinitionByte(string columnName)
            : base(columnName)
        {
        }

        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null)
            {
                if ((InternalSpatialValue is ISpatialValueByte) == false)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueByte", InternalSpatialValue.GetType()));
                }
            }
        }

        /// <summary>
        /// Reads one row per cell in row order, with x fastest, so the column must hold Rows ×
        /// Columns rows.
        /// </summary>
        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            ISpatialValueByte spatialValueByte = (ISpatialValueByte)this.SpatialValue;
            for (int y = 0; y < spatialRasterGridLayer.Rows; y++)
            {
                for (int x = 0; x < spatialRasterGridLayer.Columns; x++)
                {
                    SpatialRowValue spatialRowValue = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(x, y);
                    spatialValueByte.Value = spatialRowValue.UInt8_T_Val;
                }
            }
        }

        /// <summary>
        /// A null row means no data is left: the value is marked invalid and false is returned.
        /// </summary>
        public override bool ImportShapeData(ColumnReader columnReader)
        {
            ISpatialValueByte spatialValueByte = (ISpatialValueByte)SpatialValue;
            SpatialRowValue spatialRowValue = columnReader.ReadRow();
            if (spatialRowValue != null)
            {
                spatialValueByte.Value = spatialRowValue.UInt8_T_Val;
                return true;
            }
            spatialValueByte.SetInvalid();
            return false;
        }

        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            // 255 is the byte written for an invalid value. For example, an invalid value writes
            // 255 and a valid 7 writes 7.
            int localWriteValue = 255;

            // IsValid is checked first, so the Value of an invalid spatial value is never read.
            if (this.SpatialValue.IsValid())
            {
                ISpatialValueByte spatialValueByte = (ISpatialValueByte)this.SpatialValue;
                localWriteValue = spatialValueByte.Value;
            }
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            spatialRowValue.UInt8_T_Val = (byte)localWriteValue;
            writer.WriteRow(spatialRowValue);
        }
        public override SpatialColumnType SpatialColumnType
        {
            get { return SpatialColumnType.CT_U1; }
        }
    }
}
