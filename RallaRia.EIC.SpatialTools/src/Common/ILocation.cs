using System;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// A location containing a spatial data set
    /// </summary>
    public interface ILocation
    {
        #region Public Properties

        /// <summary>
        /// Gets the shape of the location
        /// </summary>
        IShape Shape { get; }

        /// <summary>
        /// Gets the layer the location belongs to
        /// </summary>
        object Layer { get; }

        /// <summary>
        /// Gets the timestamp of the location
        /// </summary>
        DateTime Timestamp { get; }

        /// <summary>
        /// Gets or sets a boolean value for a specified index
        /// </summary>
        /// <param name="index">Internal index of this index key in the DataDefinition</param>
        bool this[int index] { get; set; }

        /// <summary>
        /// Gets or sets a boolean value for a specified variable
        /// </summary>
        /// <param name="name">Key-word for the variable</param>
        bool this[string name] { get; set; }

        /// <summary>
        /// Gets the type of the data held at the location
        /// </summary>
        Type DataType { get; }

        #endregion
    }
}
