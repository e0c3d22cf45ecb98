/*
 * Layer kinds; the raster grid writer assigns RASTER_GRID_LAYER_TYPE to its header.
 */
namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    #region SpatialLayerType enum
    public enum SpatialLayerType
    {
        SHAPE_LAYER_TYPE = 0,
        RASTER_GRID_LAYER_TYPE = 1
    }
    #endregion
}
