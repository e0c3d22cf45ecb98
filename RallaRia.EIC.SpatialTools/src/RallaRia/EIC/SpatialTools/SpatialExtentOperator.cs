/*
 * Grows the spatial extent given at construction, changing it in place, so that it covers each
 * point or extent passed to Extend. The first input fills an empty extent; later inputs only push
 * its sides outward. Updates copy source values only, so the extent keeps its own BaseNumber
 * objects and units.
 */
using System;
using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>Allows extending points or extents.
    /// </summary>
    public class SpatialExtentOperator
    {
        /// <summary>
        /// Constructor for SpatialExtentOperator
        /// </summary>
        /// <param name="extent"></param>
        public SpatialExtentOperator(ISpatialExtent extent)
        {
            if (extent == null)
                throw new ArgumentNullException(SpatialTools.Extent);

            _extent = extent;
        }
        /// <summary>
        /// This method extends the value of the Spatial Extent
        /// </summary>
        public void Extend(IPoint pointSource)
        {
            var sourcePoint = pointSource;

            // An empty extent is first set to a zero-size box on the point; otherwise each side
            // moves only if the point lies beyond it.
            if (!_extent.IsNull())
            {

                if (sourcePoint.Y > _extent.North)
                {
                    // Only SourceValue is overwritten, so the side keeps its own BaseNumber object
                    // and unit.
                    _extent.North.SourceValue = pointSource.Y.SourceValue;
                }
                if (sourcePoint.Y < _extent.South)
                {
                    _extent.South.SourceValue = pointSource.Y.SourceValue;
                }
                if (sourcePoint.X > _extent.East)
                {
                    _extent.East.SourceValue = pointSource.X.SourceValue;
                }
                if (sourcePoint.X < _extent.West)
                {
                    _extent.West.SourceValue = pointSource.X.SourceValue;
                }
            }
            else
            {
                _extent.Set(
                    new RallaRia.UnitSystem.BaseNumber(sourcePoint.Y.SourceValue, sourcePoint.Y.SourceUnitOfMeasure),
                    new RallaRia.UnitSystem.BaseNumber(sourcePoint.Y.SourceValue, sourcePoint.Y.SourceUnitOfMeasure),
                    new RallaRia.UnitSystem.BaseNumber(sourcePoint.X.SourceValue, sourcePoint.X.SourceUnitOfMeasure),
                    new RallaRia.UnitSystem.BaseNumber(sourcePoint.X.SourceValue, sourcePoint.X.SourceUnitOfMeasure));
            }
        }
        /// <summary>
        /// This method extends the value of the Spatial Extent
        /// </summary>
        public void Extend(ISpatialExtent extent)
        {
            // An input with any missing side is ignored.
            if (extent.North == null || extent.South == null || extent.East == null || extent.West == null)
            {
                return;
            }

            if (_extent.North == null || _extent.South == null || _extent.East == null || _extent.West == null)
            {
                // New BaseNumber objects are built so that later in-place updates of this extent
                // never alter the input extent's numbers.
                _extent.Set(
                    new RallaRia.UnitSystem.BaseNumber(extent.North.SourceValue, extent.North.SourceUnitOfMeasure),
                    new RallaRia.UnitSystem.BaseNumber(extent.South.SourceValue, extent.South.SourceUnitOfMeasure),
                    new RallaRia.UnitSystem.BaseNumber(extent.East.SourceValue, extent.East.SourceUnitOfMeasure),
                    new RallaRia.UnitSystem.BaseNumber(extent.West.SourceValue, extent.West.SourceUnitOfMeasure));
            }
            else
            {
                // Example: own N 10, S 0, E 5, W -5 and input N 12, S 2, E 3, W -8 give N 12, S 0,
                // E 5, W -8.
                if (extent.North > _extent.North)
                {
                    _extent.North.SourceValue = extent.North.SourceValue;
                }
                if (extent.South < _extent.South)
                {
                    _extent.South.SourceValue = extent.South.SourceValue;
                }
                if (extent.East > _extent.East)
                {
                    _extent.East.SourceValue = extent.East.SourceValue;
                }
                if (extent.West < _extent.West)
                {
                    _extent.West.SourceValue = extent.West.SourceValue;
                }
            }
        }

        /// <summary>
        /// Set once by the constructor, which rejects null.
        /// </summary>
        private ISpatialExtent _extent = null;
    }
}
