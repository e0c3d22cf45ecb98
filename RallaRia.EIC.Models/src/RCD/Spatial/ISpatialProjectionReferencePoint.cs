using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for a spatial projection point
    /// </summary>
    public interface ISpatialProjectionReferencePoint
    {
        /// <summary>
        /// Elevation of a point, which part of geo coordinate
        /// </summary>
        VariableNumber Elevation
        {
            // Only elevation is declared; this type does not include latitude or longitude.
            get;
            set;
        }    
    }
}
