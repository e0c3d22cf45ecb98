using System;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// Definition of a object valued grid layer
    /// </summary>
    public interface IGridLayerObject : IGridLayer
    {
        #region Indexer Methods

        #region Indexer Methods Based on explicitly defined index

        /// <summary>
        /// Gets or sets the spatial data for 2 dimensional data
        /// </summary>
        /// <param name="index">Index corresponding to the columns used as an explicit indexer; same as second dimension coordinate for 2D grid</param>
        /// <returns>A object</returns>
        object[,] this[int index] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data for 2 dimensional data
        /// </summary>
        /// <param name="index">Variable name corresponding to the columns used as an explicit indexer; same as second dimension coordinate for 2D grid</param>
        /// <returns>A object</returns>
        object[,] this[string index] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data for a specified index
        /// </summary>
        /// <param name="x">x coordinate of the location</param>
        /// <param name="y">y coordinate of the location</param>
        /// <param name="index">Internal index of this index key in the DataDefinition</param>
        /// <returns>A object</returns>
        /// <remarks>set(not-implemented) will distribute data value corresponding to the index into <i>all</i> cells
        /// containing the point; get(not-implemented) will return whichever data is in the first matching cell
        /// when the point is not exactly on a cell boundary</remarks>
        object this[int x, int y, int index] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data for a specified variable
        /// </summary>
        /// <param name="x">x coordinate of the location</param>
        /// <param name="y">y coordinate of the location</param>
        /// <param name="index">Key-word for the variable</param>
        /// <returns>A object</returns>
        /// <remarks>set(not-implemented) will distribute data value corresponding to the index into <i>all</i> cells
        /// containing the point; get(not-implemented) will return whichever data is in the first matching cell
        /// when the point is not exactly on a cell boundary</remarks>
        object this[int x, int y, string index] { get; set; }

        #endregion

        #region Indexer Methods Based on multidimensional data 

        /// <summary>
        /// Gets or sets the complete slice of spatial data at the specified location in an AccessMethod that stores sparse data
        /// </summary>
        /// <param name="x">x coordinate of the location</param>
        /// <param name="y">y coordinate of the location</param>
        /// <returns>An object[] containing all the slice values at the specified location</returns>
        /// <remarks>Valid only when <see cref="IGridLayer.AccessMethod"/> is set to <b>Random</b></remarks>
        /// <remarks>set is valid only when <see cref="IGridLayer.AccessMethod"/> is set to <b>ByRows</b></remarks>
        object[] this[int x, int y, bool sparseData] { get; set; }

        /// <summary>
        /// Gets or sets a reference to the 3-dimension array containing all the data in the layer
        /// </summary>
        /// <param name="sparseData">Type of array to use</param>
        /// <returns>A object[,,]</returns>
        /// <remarks>set will append slices of data to the data already in the layer</remarks>
        object[, ,] this[bool sparseData] { get; set; }

        /// <summary>
        /// Gets or sets all spatial data of a row or column
        /// </summary>
        /// <param name="order">Whether a row or a column is addressed</param>
        /// <param name="segmentIndex">Index of the row or column</param>
        /// <param name="sparseData">Type of array to use</param>
        /// <returns>A object[,]</returns>
        object[,] this[AccessMethod order, int segmentIndex, bool sparseData] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data of a row or column for a specified index
        /// </summary>
        /// <param name="order">Whether a row or a column is addressed</param>
        /// <param name="segmentIndex">Index of the row or column</param>
        /// <param name="index">Internal index of this index key in the DataDefinition</param>
        /// <returns>A object[]</returns>
        object[] this[AccessMethod order, int segmentIndex, int index] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data of a row or column for a specified variable
        /// </summary>
        /// <param name="order">Whether a row or a column is addressed</param>
        /// <param name="segmentIndex">Index of the row or column</param>
        /// <param name="index">Key-word for the variable</param>
        /// <returns>A object[]</returns>
        object[] this[AccessMethod order, int segmentIndex, string index] { get; set; }

        #endregion

        #endregion

    }
}
