/*
 * Two column definitions map a boolean spatial value to and from a one-byte column, and both
 * report column type CT_U1. Reads treat any nonzero unsigned byte as true and zero as false.
 * Writes check the held value's type and then store 1 or 0. DataPlaneDefintionBool reads shape
 * rows and writes through the signed 8-bit field. DataPlaneDefinitionBool writes through the
 * unsigned field and supports only raster import. Raster import in both walks the grid row by row
 * and reads one column row per cell.
 */
using System;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD 
{
    /// <summary>
    /// Boolean plane whose shape values are read from the unsigned 8-bit field and written to the
    /// signed 8-bit field.
    /// </summary>
    public class DataPlaneDefintionBool : DataPlaneDefinition
    {
        public override SpatialColumnType SpatialColumnType
        {
            get { return SpatialColumnType.CT_U1;}
        }

        /// <summary>
        /// A null value passes. A value of any type other than ISpatialValueBool throws
        /// ApplicationException, naming the expected and actual types.
        /// </summary>
        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null)
            {
                if ((InternalSpatialValue is ISpatialValueBool) == false)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueBool", InternalSpatialValue.GetType()));
                }
            }
        }

        public DataPlaneDefintionBool(string columnName)
            : base(columnName)
        {
            
        }

        /// <summary>
        /// Cells are visited row by row with x changing fastest, and one row is read per cell, so
        /// the column must hold Rows × Columns rows in that order. For example, a grid of 2 rows by
        /// 3 columns reads 6 rows, and the fourth goes to cell (0,1).
        /// </summary>
        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            ISpatialValueBool spatialValueBool = (ISpatialValueBool)this.SpatialValue;
            for (int y = 0; y < spatialRasterGridLayer.Rows; y++)
            {
                for (int x = 0; x < spatialRasterGridLayer.Columns; x++)
                {
                    SpatialRowValue spatialRowValue = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(x, y);
                    // Any nonzero byte counts as true, so stored values 1 and 200 both read back
                    // as true.
                    spatialValueBool.Value = (spatialRowValue.UInt8_T_Val != 0);
                }
            }
        }

        /// <summary>
        /// Reads one row for the current shape. If the reader returns null, the value is marked
        /// invalid and false is returned; otherwise the flag is set and true is returned.
        /// </summary>
        public override bool ImportShapeData(ColumnReader columnReader)
        {
            ISpatialValueBool spatialValueBool = (ISpatialValueBool)SpatialValue;
            SpatialRowValue spatialRowValue = columnReader.ReadRow();
            if (spatialRowValue != null)
            {
                spatialValueBool.Value = (spatialRowValue.UInt8_T_Val != 0);
                return true;
            }
            spatialValueBool.SetInvalid();
            return false;
        }

        public override void WriteShapeValue(ColumnWriter writer)
        {
            // Validation runs before the cast, so a value of the wrong type fails with the
            // descriptive ApplicationException rather than an InvalidCastException.
            ValidateSpatialValue();
            ISpatialValueBool spatialValueBool = (ISpatialValueBool)this.SpatialValue;
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            spatialRowValue.SInt8_T_Val = (sbyte)((spatialValueBool.Value) ? 1 : 0);
            writer.WriteRow(spatialRowValue);
        }

        
    }

    /// <summary>
    /// Same byte mapping as the class above, but writes go through the unsigned 8-bit field and
    /// shape import is refused.
    /// </summary>
    public class DataPlaneDefinitionBool : DataPlaneDefinition
    {
        public DataPlaneDefinitionBool(string columnName)
            : base(columnName)
        {
        }

        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null)
            {
                if ((InternalSpatialValue is ISpatialValueBool) == false)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueBool", InternalSpatialValue.GetType()));
                }
            }
        }

        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            ISpatialValueBool spatialValueBool = (ISpatialValueBool)this.SpatialValue;
            for (int y = 0; y < spatialRasterGridLayer.Rows; y++)
            {
                for (int x = 0; x < spatialRasterGridLayer.Columns; x++)
                {
                    SpatialRowValue spatialRowValue = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(x, y);
                    spatialValueBool.Value = (spatialRowValue.UInt8_T_Val != 0);
                }
            }
        }

        public override bool ImportShapeData(ColumnReader columnReader)
        {
            // Always throws NotImplementedException with the unsupported-method message, so this
            // type can only be imported as raster data.
            throw new NotImplementedException(string.Format(CultureInfo.CurrentCulture, SpatialTools.MethodNotSupported, "ImportShapeData", "Bool"));
        }

        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            ISpatialValueBool spatialValueBool = (ISpatialValueBool)this.SpatialValue;
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            // True is written as 1 and false as 0.
            spatialRowValue.UInt8_T_Val = (byte)((spatialValueBool.Value) ? 1 : 0);
            writer.WriteRow(spatialRowValue);
        }

        public override SpatialColumnType SpatialColumnType
        {
            get { return SpatialColumnType.CT_U1; }
        }
    }
}
