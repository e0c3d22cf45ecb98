using System;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// Definition of a string valued grid layer
    /// </summary>
    public interface IGridLayerString : IGridLayer
    {
      
        #region Indexer Methods

        #region Indexer Methods Based on explicitly defined index

      /// <summary>
      /// Gets or sets the spatial data for 2 dimensional data
      /// </summary>
      /// <param name="index">Index corresponding to the columns used as an explicit indexer; same as second dimension coordinate for 2D grid</param>
      /// <returns>A string</returns>
      string[,] this[int index]
      {
        // Returns the whole two-dimensional string array for one data index. Setting it replaces
        // the strings for that index.
        get;
        set;
      }

      /// <summary>
      /// Gets or sets the spatial data for 2 dimensional data
      /// </summary>
      /// <param name="index">Variable name corresponding to the columns used as an explicit indexer; same as second dimension coordinate for 2D grid</param>
      /// <returns>A string</returns>
      string[,] this[string index]
      {
        // This is the same as the integer indexer, but the variable is chosen by its key-word
        // instead of its index.
        get;
        set;
      }

      /// <summary>
      /// Gets or sets the spatial data for a specified index
      /// </summary>
      /// <param name="x">x coordinate of the location</param>
      /// <param name="y">y coordinate of the location</param>
      /// <param name="index">Internal index of this index key in the DataDefinition</param>
      /// <returns>A string</returns>
        string this[int x, int y, int index]
        {
            // Reads or writes one string at a single grid cell for the given index. Unlike the
            // numeric layers, this overload carries no not-implemented remark.
            get;
            set;
        }

      /// <summary>
      /// Gets or sets the spatial data for a specified variable
      /// </summary>
      /// <param name="x">x coordinate of the location</param>
      /// <param name="y">y coordinate of the location</param>
      /// <param name="index">Key-word for the variable</param>
      /// <returns>A string</returns>
        string this[int x, int y, string index]
        {
            // This cell overload uses the variable key-word instead of the index, so the name must
            // resolve to an index in the DataDefinition.
            get;
            set;
        }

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
        string[] this[int x, int y, bool sparseData] { get; set; }

        /// <summary>
        /// Gets or sets a reference to the 3-dimension array containing all the data in the layer
        /// </summary>
        /// <param name="sparseData">Type of array to use</param>
        /// <returns>A object[,,]</returns>
        /// <remarks>set will append slices of data to the data already in the layer</remarks>
        string[, ,] this[bool sparseData] { get; set; }

        /// <summary>
        /// Gets or sets all spatial data of a row or column
        /// </summary>
        /// <param name="order">Whether a row or a column is addressed</param>
        /// <param name="segmentIndex">Index of the row or column</param>
        /// <param name="sparseData">Type of array to use</param>
        /// <returns>A string[,]</returns>
        string[,] this[AccessMethod order, int segmentIndex, bool sparseData] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data of a row or column for a specified index
        /// </summary>
        /// <param name="order">Whether a row or a column is addressed</param>
        /// <param name="segmentIndex">Index of the row or column</param>
        /// <param name="index">Internal index of this index key in the DataDefinition</param>
        /// <returns>A string[]</returns>
        string[] this[AccessMethod order, int segmentIndex, int index] { get; set; }

        /// <summary>
        /// Gets or sets the spatial data of a row or column for a specified variable
        /// </summary>
        /// <param name="order">Whether a row or a column is addressed</param>
        /// <param name="segmentIndex">Index of the row or column</param>
        /// <param name="index">Key-word for the variable</param>
        /// <returns>A string[]</returns>
        string[] this[AccessMethod order, int segmentIndex, string index] { get; set; }

        #endregion
        #endregion
       
    }
}
