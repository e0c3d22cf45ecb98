namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Contains an enum of geometries that the SpatialCatalog object can deal with
    /// </summary>
    public enum GeometryType
    {
        /// <summary>
        /// Represents none
        /// </summary>
        None,

        /// <summary>
        /// Represents a point
        /// </summary>
        Point,

        /// <summary>
        /// Represents a polygon
        /// </summary>
        Polygon,

        /// <summary>
        /// Represents a line
        /// </summary>
        Line,

        /// <summary>
        /// Represents a raster grid
        /// </summary>
        RasterGrid
    }
}
