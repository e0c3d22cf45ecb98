using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for spatial data base column
    /// </summary>
    public interface ISpatialColumn
    {
        /// <summary>
        /// Value object which contains data coordinated with its place in spatial data base
        /// </summary>
		ISpatialValue Value
		{
			// The column keeps no name or index of its own; everything it carries is in this value
			// object.
			get;
			set;
		}
    }
}
