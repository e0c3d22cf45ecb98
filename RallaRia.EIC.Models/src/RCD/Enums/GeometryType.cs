/*
 * Geometry kinds numbered from zero: Point, Polygon, Line, then RasterGrid.
 */
namespace RallaRia.EIC.Models.RCD.Enums
{
    public enum GeometryType
    {
        Point = 0,
        Polygon,
        Line,
        RasterGrid
    }
}
