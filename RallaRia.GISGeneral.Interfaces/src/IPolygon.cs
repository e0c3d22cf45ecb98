namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// A part that is a closed ring; its points are iterated as in IPart.
	/// </summary>
	public interface IPolygon : IPart
	{
	}
}
