using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for a spatial point
    /// </summary>
    public interface ISpatialPoint
    {
        /// <summary>
        /// Latitude of a point, which part of geo coordinate
        /// </summary>
        VariableNumber Latitude
        {
            // VariableNumber keeps value and unit together, so a latitude does not have to be a
            // bare double.
            get;
            set;
        }

        /// <summary>
        /// Longitude of a point, which part of geo coordinate
        /// </summary>
        VariableNumber Longitude
        {
            get;
            set;
        }
    }
}
