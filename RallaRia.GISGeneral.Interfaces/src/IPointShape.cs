namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// A shape of a point layer: the shape is its own single part and its own point.
	/// </summary>
	public interface IPointShape : IShape, IPart, IPoint
	{
	}
}
