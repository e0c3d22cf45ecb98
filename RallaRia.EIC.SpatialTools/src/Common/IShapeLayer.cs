using System;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
    /// <summary>
    /// A layer of IShapes
    /// </summary>
    public interface IShapeLayer
    {
        #region Public Properties

        /// <summary>
        /// Returns the total number of points in the layer.
        /// </summary>
        /// <value>The count.</value>
        int Count { get; }

        /// <summary>
        /// Indexer to get a location at a specific array index
        /// </summary>
        /// <param name="index">index</param>
        ILocation this[int index] { get; }


        /// <summary>
        /// Returns every location that matches the given point.
        /// </summary>
        ILocation[] this[IPoint point] { get; }

        /// <summary>
        /// Returns the locations that fall within the rectangle.
        /// </summary>
        ILocation[] this[IRectangle rectangle] { get; }

        /// <summary>
        /// Returns the locations that lie within the radius of the point.
        /// </summary>
        ILocation[] this[IPoint point, double radius] { get; }

        /// <summary>
        /// True when the locations are stored in timestamp order, which makes time-range lookups
        /// possible.
        /// </summary>
        bool OrderedByTimestamp { get; }

        /// <summary>
        /// Returns the locations whose timestamps fall between start and end.
        /// </summary>
        ILocation[] this[DateTime start, DateTime end] { get; }

        ILocation[] this[DateTime start, TimeSpan duration] { get; }

        /// <summary>
        /// Returns a single location for the given shape.
        /// </summary>
        ILocation this[IShape shape] { get; }

        #endregion

    }
}
