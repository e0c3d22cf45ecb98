namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// A shape layer whose cursor position can be saved and restored later.
	/// </summary>
	public interface ISpatialShapeLayerBookmarkable
	{
		ISpatialShapeLayerBookmark GetBookmark();
	}
}
