using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// A location containing a string valued spatial data set
    /// </summary>
    public interface ILocationString : ILocation
    {
        #region Indexer Methods

        /// <summary>
        /// Gets or sets the spatial data for a specified index
        /// </summary>
        /// <param name="index">Internal index of this index key in the DataDefinition</param>
        /// <returns>A spatial structure of strings at the specified location</returns>
        string this[int index] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data for a specified variable
        /// </summary>
        /// <param name="name">Key-word for the variable</param>
        /// <returns>A spatial structure of strings at the specified location</returns>
        string this[string name] { get; set; }

        /// <summary>
        /// Gets or sets the complete slice of spatial data at the specified location
        /// </summary>
        /// <param name="sparseData">Set to true returns only the valid values from the internal array; false returns the entire array.</param>
        /// <returns>A spatial structure of strings at the specified location</returns>
        string[] this[bool sparseData] { get; set; }

        #endregion

    }
}
