/*
 * Spatial catalog 7 converter for the current Command Center display. It copies curved track lines
 * into the spatial items, and its Set methods leave AB lines, circle tracks and curved track lines
 * unchanged.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public class SpatialCatalog7SduaCurrentConverter : ISpatialCatalog7Converter
    {
        public void CopyToArray(SpatialCatalogSpatialItems5 spatialCatalogSpatialItems5, IList<ICurvedTrackLine> list)
        {
            // A null or empty list skips the copy, so _CurvedTrackLine keeps its earlier value.
            if (list != null && list.Count > 0)
            {
                ModelUtil.CopyToArray(ref spatialCatalogSpatialItems5._CurvedTrackLine, list, CurvedTrackLineType.Create);
            }
        }

        /// <summary>
        /// This display needs no per-item adjustment, so this method and the two Set methods below
        /// are empty.
        /// </summary>
        public void Set(IList<IABLine> abLineTypes)
        {
        }

        public void Set(IList<ICircleTrack> circleTypes)
        {
        }

        public void Set(IList<ICurvedTrackLine> curvedTrackLines)
        {
        }
    }
}
