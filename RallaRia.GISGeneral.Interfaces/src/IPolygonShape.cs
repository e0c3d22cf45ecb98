namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// A shape of a polygon layer; its parts are IPolygon.
	/// </summary>
	public interface IPolygonShape : IShape
	{
	}
}
