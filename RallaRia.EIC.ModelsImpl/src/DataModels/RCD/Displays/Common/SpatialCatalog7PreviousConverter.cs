using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// Copies only the first curved track line into the catalog; the other Set overloads leave
    /// their inputs untouched.
    /// </summary>
    public class SpatialCatalog7PreviousConverter : ISpatialCatalog7Converter
    {
        public void CopyToArray(SpatialCatalogSpatialItems5 spatialCatalogSpatialItems5, IList<ICurvedTrackLine> list)
        {
            // An empty list leaves _CurvedTrackLine as it was; a list of any length yields an
            // array of at most one element.
            if (list.Count > 0)
            {
				// The cast throws if the first item is not a CurvedTrackLineType.
				spatialCatalogSpatialItems5._CurvedTrackLine = new[] { (CurvedTrackLineType)list[0] };
            }
        }

        public void Set(IList<IABLine> abLineTypes)
        {
            //nothing to set for this converter
        }

        public void Set(IList<ICircleTrack> circleTypes)
        {
            //nothing to set for this converter
        }

        public void Set(IList<ICurvedTrackLine> curvedTrackLines)
        {
            //nothing to set for this converter
        }
    }
}
