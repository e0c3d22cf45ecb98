using System;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	/// <summary>
	/// Base Layer
	/// </summary>
	public interface ISpatialLayer
	{
		/// <summary>
		/// Layer Type
		/// </summary>
		SpatialLayerType SpatialLayerType { get;}

		/// <summary>
		/// Spatial Extent
		/// </summary>
		ISpatialExtent Extent { get;}

		/// <summary>
		/// Target Units for Raw values
		/// </summary>
		UnitOfMeasure TargetUnitOfMeasure { get;}

		/// <summary>
		/// Calls should come in pairs, one BeginUpdate for each EndUpdate, so that the changes in
		/// between are applied as a batch.
		/// </summary>
		void BeginUpdate();
		void EndUpdate();
	}
}
