namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// A part that is an open line; its points are iterated as in IPart.
	/// </summary>
	public interface ILine : IPart
	{
	}
}
