using System;

namespace RallaRia.GISGeneral
{
    #region SpatialColumnDiskBasedInt32

    /// <summary>
    /// This is the specialized implemenation of <see cref="SpatialColumnDiskBased{T}"/>
    /// to be able to store a <see cref="System.Int32"/> value to the disk.
    /// </summary>
    public class SpatialColumnDiskBasedInt32 : SpatialColumnDiskBased<Int32>, IDisposable
    {
        #region SpatialColumnDiskBased<Int32> Overrides


      
        /// <summary>
        /// 4-byte Int32 plus a 1-byte null flag.
        /// </summary>
        override protected int IntegralSize
        {
            get { return 5; }
        }

        /// <summary>
        /// Field order must match Write: value first, then the null flag.
        /// </summary>
        override public ValueRow<int> Read()
        {
            return new ValueRow<int>()
            {
                Value = Reader.ReadInt32(),
                IsNull = Reader.ReadBoolean()
            };
        }

        override public void Write(ValueRow<int> valueRow)
        {
            Writer.Write(valueRow.Value);
            Writer.Write(valueRow.IsNull);
        }



        #endregion
    }
    #endregion
}
