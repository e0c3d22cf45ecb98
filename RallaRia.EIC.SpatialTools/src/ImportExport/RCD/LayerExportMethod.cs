/*
 * Chooses between exporting one single-part shape of points or many multi-part shapes of points.
 */
namespace RallaRia.EIC.SpatialTools.ImportExport.RCD
{
	public enum LayerExportMethod{
		SingleShapeSinglePartMultiPoints=0,
		MultiShapeMultiPartMultiPoints=1
	}
}
