namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Enumeration of Field Shape Types
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Include and Exclude are polygons, Line is a polyline, Point is a point.
        /// </summary>
        Include = 0,    // Polygon Include
        Exclude= 1,     // Polygon Exclude
        Line = 2,       // Polyline
        Point = 3,      // Point
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        POINT = Point,
        Unknown = -1
    }
}
