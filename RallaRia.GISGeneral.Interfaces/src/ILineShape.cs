namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// A shape of a line layer; its parts are ILine.
	/// </summary>
	public interface ILineShape : IShape
	{
	}
}
