/*
 * Chooses, from the target display, how spatial catalog track lines are prepared. GetConverter
 * uses Equals and returns the current converter for the two GS3 2630 displays and the current
 * Command Center display, and the previous converter for all others. The current converter copies
 * every curved track line into the catalog array and fills tram line attributes and curved line
 * names. The previous converter keeps at most the first curved track line and leaves the other
 * lists untouched.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public static class SpatialCatalog6Converter
    {
        public static ISpatialCatalog6Converter GetConverter(DisplayInfo displayInfo)
        {
            // Unlike SetupConverter this uses Equals, so the result follows DisplayInfo's own
            // equality, and a null displayInfo throws here.
            if (displayInfo.Equals(DisplayInfo.Current_GS3_2630) ||
                displayInfo.Equals(DisplayInfo.Previous_GS3_2630) ||
                displayInfo.Equals(DisplayInfo.Current_Command_Center))
            {
                return new SpatialCatalog6CurrentConverter();
            }

            return new SpatialCatalog6PreviousConverter();
        }
    }

    public class SpatialCatalog6CurrentConverter : ISpatialCatalog6Converter
    {
        public void CopyToArray(SpatialCatalogSpatialItems4 spatialCatalogSpatialItems4, IList<ICurvedTrackLine> list)
        {
            // A null or empty list leaves _CurvedTrackLine unchanged.
            if (list != null && list.Count > 0)
            {
                ModelUtil.CopyToArray(ref spatialCatalogSpatialItems4._CurvedTrackLine, list,
                    CurvedTrackLineType.Create);
            }
        }

        public void Set(IList<IABLine> abLineTypes)
        {
            if (abLineTypes != null)
            {
                foreach (ABLineType abLineType in abLineTypes)
                {
                    // Tram line attributes are rebuilt from each line's TramLineAttribute
                    // property; each item must be an ABLineType or the foreach cast throws.
                    abLineType._TramLineAttributes = TramLineAttributeType.Create(abLineType.TramLineAttribute);
                }
            }
        }
        public void Set(IList<ICircleTrack> circleTypes)
        {
            if (circleTypes != null)
            {
                foreach (CircleType circleType in circleTypes)
                {
                    circleType._TramLineAttributes = TramLineAttributeType.Create(circleType.TramLineAttribute);
                }
            }
        }

        public void Set(IList<ICurvedTrackLine> curvedTrackLines)
        {
            if (curvedTrackLines != null)
            {
                foreach (CurvedTrackLineType curvedTrackLineType in curvedTrackLines)
                {
                    curvedTrackLineType.name = curvedTrackLineType.Name;
                }
            }
        }
    }

    public class SpatialCatalog6PreviousConverter : ISpatialCatalog6Converter
    {
        public void CopyToArray(SpatialCatalogSpatialItems4 spatialCatalogSpatialItems4, IList<ICurvedTrackLine> list)
        {
            // Only list[0] is kept, cast to CurvedTrackLineType; for example, three lines in gives
            // a one-element array, and an empty list leaves the field as it was.
            if (list.Count > 0)
            {
                spatialCatalogSpatialItems4._CurvedTrackLine = new[] { (CurvedTrackLineType)list[0] };
            }
        }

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
