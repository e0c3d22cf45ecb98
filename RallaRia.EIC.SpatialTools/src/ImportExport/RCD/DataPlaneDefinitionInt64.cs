using System;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD 
{
    /// <summary>
    /// Whole-number column held in ISpatialValueInt32 and written as a 16-bit unsigned value
    /// (CT_U2).
    /// </summary>
    public class DataPlaneDefinitionInt64 : DataPlaneDefinition
    {
        /// <summary>
        /// Constructors a nw data plane definition for an unsigned int
        /// </summary>
        /// <param name="columnName"></param>
        public DataPlaneDefinitionInt64(string columnName)
            : base(columnName) { }

        /// <summary>
        /// Verifies that the spatial value is correctly casts to a unsigned int.  If not
        /// InternalSpatialValue is null then an application exception is thrown.
        /// </summary>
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
        /// Copies the unsigned int value for each grid location to the rasters
        /// grid location at the same time.
        /// </summary>
        /// <param name="columnReader"></param>
        /// <param name="spatialRasterGridLayer"></param>
        /// <param name="spatialRasterLayer"></param>
        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            ISpatialValueInt32 spatialValueInt32 = (ISpatialValueInt32)SpatialValue;
            for (int y = 0; y < spatialRasterGridLayer.Rows; y++)
            {
                for (int x = 0; x < spatialRasterGridLayer.Columns; x++)
                {
                    SpatialRowValue spatialRowValue = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(x, y);
                    // Raster cells and shape rows both come from the 16-bit field.
                    spatialValueInt32.Value = Convert.ToInt32(spatialRowValue.UInt16_T_Val);
                }
            }
        }

        /// <summary>
        /// Method invoked to read the current shape value 
        /// </summary>
        /// <param name="columnReader">Columnreader used to access the current values of the parameters associated with the data plane.</param>
        public override bool ImportShapeData(ColumnReader columnReader)
        {
            ISpatialValueInt32 spatialValueInt32 = (ISpatialValueInt32)SpatialValue;
            SpatialRowValue spatialRowValue = columnReader.ReadRow();
            if (spatialRowValue != null)
            {
                // The 16-bit field is widened to int; for example a stored 5999 reads back as
                // 5999, and a stored 65535 reads back as an invalid value.
                if (spatialRowValue.UInt16_T_Val == UInt16.MaxValue)
                    spatialValueInt32.SetInvalid();
                else
                    spatialValueInt32.Value = Convert.ToInt32(spatialRowValue.UInt16_T_Val);
                return true;
            }
            spatialValueInt32.SetInvalid();
            return false;
        }

        /// <summary>
        /// Method invoked when the write of each shape object begins
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            // An invalid value writes 65535, which lies outside the accepted range 0 to 5999, so
            // it reads back as a missing value.
            int localWriteValue = UInt16.MaxValue;
            ISpatialValueInt32 spatialValueInt32;
            if (this.SpatialValue.IsValid())
            {
                spatialValueInt32 = (ISpatialValueInt32)this.SpatialValue;
                if (spatialValueInt32 != null)
                {
                    // Only 0 to 5999 are accepted, narrower than the 0 to 65535 a 16-bit column
                    // could hold; anything else stops the write.
                    if (spatialValueInt32.Value > 5999 || spatialValueInt32.Value < 0)
                    {
                        throw new NotImplementedException(SpatialTools.RangeError);
                    }
                    localWriteValue = spatialValueInt32.Value;
                }
            }
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            spatialRowValue.UInt16_T_Val = Convert.ToInt32(localWriteValue);
            writer.WriteRow(spatialRowValue);
        }
        public override SpatialColumnType SpatialColumnType
        {
            get { return SpatialColumnType.CT_U2; }
        }

        #endregion
    }
}
