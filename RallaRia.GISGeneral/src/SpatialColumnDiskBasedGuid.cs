/*
 * Stores Guid values in the disk-based column as fixed 17-byte records. Write emits the 16 Guid
 * bytes followed by the null flag, and Read consumes them in the same order, so the two methods
 * and IntegralSize must change together.
 */
namespace RallaRia.GISGeneral
{
	public class SpatialColumnDiskBasedGuid : SpatialColumnDiskBased<System.Guid>, ISpatialColumnCallbacks<System.Guid>
	{
        protected override int IntegralSize
        {
            get { return 17; } // bytes in guid + 1 for the isnull
        }

        public override ValueRow<System.Guid> Read()
        {
            ValueRow<System.Guid> valueRow;
            valueRow = new ValueRow<System.Guid>();
            byte[] bytes = Reader.ReadBytes(16);
            valueRow.Value = new System.Guid(bytes);
            // The value bytes are read even when the row is null, keeping every record the same
            // length.
            valueRow.IsNull = Reader.ReadBoolean();
            return valueRow;
        }

		public override void Write(ValueRow<System.Guid> valueRow)
		{
            byte[] bytes = valueRow.Value.ToByteArray();
            if (bytes.Length != 16)
            {
                bytes = new byte[16];
                for (int i = 0; i < 16; ++i)
                {
                    bytes[i] = 0;
                }
            }
            Writer.Write(bytes);
            Writer.Write(valueRow.IsNull);
		}
	}
}
