namespace RallaRia.GISGeneral
{
    /// <summary>
    /// One cell of a disk based column: the value and whether it is null.
    /// </summary>
    public struct ValueRow<T>
    {
        public T Value;
        public bool IsNull;
    }

    /// <summary>
    /// Reads and writes one cell at the current position of a disk based column's file.
    /// </summary>
    public interface ISpatialColumnCallbacks<T>
    {
        ValueRow<T> Read();
        void Write(ValueRow<T> valueRow);
    }
}
