using RallaRia.SpatialUtilities;

namespace RallaRia.SpatialII 
{
	/// <summary>
	/// Defines implementation that all have the capability to do
	/// a projection to other projection systems.
	/// </summary>
	public interface ISpatiallyProjected
	{		
		/// <summary>
		/// Gets or sets the source projection system.
		/// </summary>
		/// <value>An <c>RallaRia.SpatialUtilities.SpatialProjection</c> containing
		/// the source projection system.</value>
		SpatialProjection SourceProjection
		{
			// Layers expose the projection their coordinates are given in; both get and set are
			// part of the contract.
			get;
			set;
		}
	}
}
