namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// Definition of a grid shape
    /// </summary>
    public interface IGrid : IShape
    {
        #region Public Properties

        /// <summary>
        /// Gets the number of cells in x direction
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Gets the number of cells in y direction
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Gets the south west corner of the grid
        /// </summary>
        IPoint SouthWest { get; }

        /// <summary>
        /// Gets the north east corner of the grid
        /// </summary>
        IPoint NorthEast { get; }

        #endregion
    }
}
