/*
 * Picks the spatial catalog 7 converter for a display. Both GS3 2630 entries get the current
 * converter, the current Command Center gets the SDUA current converter, and every other display
 * falls back to the previous converter. Each call returns a new instance.
 */
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public static class SpatialCatalog7Converter
    {
        public static ISpatialCatalog7Converter GetConverter(DisplayInfo displayInfo)
        {
            if (displayInfo == DisplayInfo.Current_GS3_2630 ||
                displayInfo == DisplayInfo.Previous_GS3_2630)
            {
                return new SpatialCatalog7CurrentConverter();
            }
            else if (displayInfo == DisplayInfo.Current_Command_Center)
            {
                return new DataModels.RCD.Displays.Converters.SpatialCatalog7SduaCurrentConverter();
            }
            else
            {
                return new SpatialCatalog7PreviousConverter();
            }
        }
    }
}
