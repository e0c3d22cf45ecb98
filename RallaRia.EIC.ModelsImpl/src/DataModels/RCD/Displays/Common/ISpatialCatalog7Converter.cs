/*
 * Declares a converter that takes AB lines, circle tracks and curved track lines through Set
 * overloads, and a CopyToArray that pairs a SpatialCatalogSpatialItems5 value with a curved track
 * line list.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public interface ISpatialCatalog7Converter 
    {
        void CopyToArray(SpatialCatalogSpatialItems5 spatialCatalogSpatialItems5, IList<ICurvedTrackLine> list);

        void Set(IList<IABLine> abLineTypes);

        void Set(IList<ICircleTrack> circleTypes);

        void Set(IList<ICurvedTrackLine> curvedTrackLines);
    }
}
