using System;

namespace RallaRia.GISGeneral
{
    #region SpatialColumnDiskBasedBoolean
    /// <summary>
    /// This is the specialized implemenation of <see cref="SpatialColumnDiskBased{T}"/>
    /// to be able to store a <see cref="System.Boolean"/> value to the disk.
    /// </summary>
    public class SpatialColumnDiskBasedBoolean : SpatialColumnDiskBased<bool>, ISpatialColumnCallbacks<bool>
    {
        #region SpatialColumnDiskBased<bool> Overrides

        /// <summary>
        /// Bytes per record, used to compute each record's file offset.
        /// </summary>
        override protected int IntegralSize
        {
            get { return 2; } 
        }

        /// <summary>
        /// Field order must match Write: value first, then the null flag.
        /// </summary>
        override public ValueRow<bool> Read()
        {
            return new ValueRow<bool>()
            {
                Value = Reader.ReadBoolean(),
                IsNull = Reader.ReadBoolean()
            };
        }

        override public void Write(ValueRow<bool> valueRow)
        {
            Writer.Write(valueRow.Value);
            Writer.Write(valueRow.IsNull);
        }

        #endregion
    }
    #endregion

}
