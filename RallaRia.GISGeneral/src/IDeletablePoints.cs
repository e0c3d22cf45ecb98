using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Interface for a class that can delete individual points for a single piece of spatial data
	/// </summary>
	public interface IDeletablePoints
	{
		/// <summary>
		/// Returns a count, presumably of the points removed by the filter shape.
		/// </summary>
		int DeletePoints(ISpatialFilter shape);
        void DeleteOwner();

	    /// <summary>
	    /// Tells callers whether a delete has already been written to the database.
	    /// </summary>
	    bool DatabaseUpdatedOnDelete { get; }
	}
}
