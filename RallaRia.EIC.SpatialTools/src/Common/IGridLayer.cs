namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// Definition of a grid layer
    /// </summary>
    public interface IGridLayer
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the way the data of the layer is accessed
        /// </summary>
        AccessMethod AccessMethod { get; set; }

        /// <summary>
        /// Gets or sets a boolean value for the cell at the specified location
        /// </summary>
        /// <param name="x">x coordinate of the location</param>
        /// <param name="y">y coordinate of the location</param>
        bool this[int x, int y] { get; set; }

        /// <summary>
        /// Gets or sets the grid of the layer
        /// </summary>
        IGrid Grid { get; set; }

        #endregion
    }
}
