using System;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for Spatial Data Plane
    /// </summary>
    public interface ISpatialDataPlane
    {
        /// <summary>
        /// Id of spatial data plane
        /// </summary>
		String DataPlaneID
		{
			// Kept as a string, unlike the Guid ids on spatial items.
			get;
			set;
		}

        /// <summary>
        /// Value object which contains data coordinated with its place in set of spatial
        /// data basies
        /// </summary>
		ISpatialValue SpatialValue
		{
			// Pairs the plane id with its data; derived planes such as variety data build on this
			// pair.
			get;
			set;
		}
    }
}
