using System;

namespace RallaRia.GISGeneral
{
    #region SpatialColumnDiskBasedDouble
    /// <summary>
    /// This is the specialized implemenation of <see cref="SpatialColumnDiskBased{T}"/>
    /// to be able to store a <see cref="System.Double"/> value to the disk.
    /// </summary>
    public class SpatialColumnDiskBasedDouble : SpatialColumnDiskBased<Double>, ISpatialColumnCallbacks<Double>
    {
        #region SpatialColumnDiskBased<Double> Overrides

        /// <summary>
        /// 8-byte double plus a 1-byte null flag.
        /// </summary>
        override protected int IntegralSize
        {
            get { return 9; }
        }

        /// <summary>
        /// Field order must match Write: value first, then the null flag.
        /// </summary>
        override public ValueRow<double> Read()
        {
            return new ValueRow<double>()
            {
                Value = Reader.ReadDouble(),
                IsNull = Reader.ReadBoolean()
            };
        }

        override public void Write(ValueRow<double> valueRow)
        {
            Writer.Write(valueRow.Value);
            Writer.Write(valueRow.IsNull);
        }

        #endregion
    }
    #endregion

}
