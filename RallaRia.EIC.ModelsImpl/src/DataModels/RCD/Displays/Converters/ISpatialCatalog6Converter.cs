/*
 * Declares a converter that takes AB lines, circle tracks and curved track lines through Set
 * overloads, and a CopyToArray that pairs a SpatialCatalogSpatialItems4 value with a curved track
 * line list.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public interface ISpatialCatalog6Converter
    {
        void CopyToArray(SpatialCatalogSpatialItems4 spatialCatalogSpatialItems4, IList<ICurvedTrackLine> list);

        void Set(IList<IABLine> abLineTypes);

        void Set(IList<ICircleTrack> circleTypes);

        void Set(IList<ICurvedTrackLine> curvedTrackLines);
    }
}
