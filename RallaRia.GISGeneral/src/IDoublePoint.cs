namespace RallaRia.GISGeneral
{
	/// <summary>
	/// IDoublePoint, this interface is used to implement point with double type data
	/// </summary>
	public interface IDoublePoint
	{
		double X { get; set; }
		double Y { get; set; }
	}
}
