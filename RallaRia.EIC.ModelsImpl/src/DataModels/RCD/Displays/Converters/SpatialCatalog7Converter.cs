/*
 * Chooses and applies the per-display steps that move spatial catalog data into serialized fields.
 * GetConverter returns the current converter for three shared display instances and the previous
 * converter for every other one. The current converter fills the curved track line array from a
 * non-empty list. It rebuilds the serialized tram line attributes of AB lines and circles from
 * each item's TramLineAttribute. It also copies each curved track line's Name into its serialized
 * name field.
 */
using System.Collections.Generic;

using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public static class SpatialCatalog7Converter
    {
        public static ISpatialCatalog7Converter GetConverter(DisplayInfo displayInfo)
        {
            // Reference comparison: only the shared DisplayInfo instances choose the current
            // converter.
            if (ReferenceEquals(displayInfo, DisplayInfo.Current_GS3_2630) ||
                ReferenceEquals(displayInfo, DisplayInfo.Previous_GS3_2630) ||
                ReferenceEquals(displayInfo, DisplayInfo.Current_Command_Center))
            {
                return new SpatialCatalog7CurrentConverter();
            }

            // Any other DisplayInfo gets the previous converter, even one whose values equal one
            // of the three above.
            return new SpatialCatalog7PreviousConverter();
        }
    }
}

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public class SpatialCatalog7CurrentConverter : ISpatialCatalog7Converter
    {
        public void CopyToArray(SpatialCatalogSpatialItems5 spatialCatalogSpatialItems5, IList<ICurvedTrackLine> list)
        {
            // A null or empty list leaves the existing array unchanged.
            if (list != null && list.Count > 0)
            {
                ModelUtil.CopyToArray(ref spatialCatalogSpatialItems5._CurvedTrackLine, list, CurvedTrackLineType.Create);
            }
        }

        public void Set(IList<IABLine> abLineTypes)
        {
            if (abLineTypes != null)
            {
                // The typed foreach casts each element, so an IABLine that is not an ABLineType
                // throws InvalidCastException.
                foreach (ABLineType abLineType in abLineTypes)
                {
                    // Replaces any existing serialized attributes with a new object built from the
                    // current TramLineAttribute.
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
                // The same cast rule applies: an element that is not a CurvedTrackLineType throws.
                foreach (CurvedTrackLineType curvedTrackLineType in curvedTrackLines)
                {
                    // Copies the public Name into the serialized field so the written file carries
                    // it.
                    curvedTrackLineType.name = curvedTrackLineType.Name;
                }
            }
        }
    }
}
