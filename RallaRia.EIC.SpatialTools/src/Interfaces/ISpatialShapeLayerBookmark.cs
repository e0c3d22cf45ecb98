/*
 * Offers a single Restore operation for a shape layer bookmark.
 */
namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialShapeLayerBookmark{
		void Restore();
	}
}
