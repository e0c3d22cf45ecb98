/*
 * Picks a spatial catalog converter for a display. The two GS3 2630 entries get the current
 * converter and every other display gets the previous one, with a new instance on each call.
 */
using System;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public static class SpatialCatalogConverter
    {
        public static ISpatialCatalogConverter GetConverter(DisplayInfo displayInfo)
        {
            if (displayInfo.Equals(DisplayInfo.Current_GS3_2630) ||
                displayInfo.Equals(DisplayInfo.Previous_GS3_2630))
            {
                return new SpatialCatalogCurrentConverter();
            }
            else
            {
                return new SpatialCatalogPreviousConverter();
            }
        }
    }
}
