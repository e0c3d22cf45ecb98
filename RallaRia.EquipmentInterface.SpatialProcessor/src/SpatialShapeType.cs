/*
 * Four shape kinds numbered 0 to 3, from points through raster grids.
 */
namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    #region SpatialShapeType enum
    public enum SpatialShapeType
    {
        POINT_SHAPE_TYPE = 0,
        LINE_SHAPE_TYPE = 1,
        POLYGON_SHAPE_TYPE = 2,
        RASTER_GRID_SHAPE_TYPE = 3
    }
    #endregion
}
