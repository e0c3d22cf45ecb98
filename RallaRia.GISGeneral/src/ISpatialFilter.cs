namespace RallaRia.GISGeneral
{
    /// <summary>
    /// A condition on the rows of a spatial data table, on one column.
    /// </summary>
    public interface ISpatialFilter
    {
        string ColumnName { get; }
        bool Evaluate(SpatialRow row);
        void Reset();
    }
}
