/*
 * Picks the catalog converter for a display: the current GS3 2630, previous GS3 2630 and current
 * Command Center displays get the current converter, and every other display value gets the
 * previous one.
 */
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public static class SpatialCatalogConverter
    {
        public static ISpatialCatalogConverter GetConverter(Models.DisplayInfo displayInfo)
        {
            if (displayInfo == Models.DisplayInfo.Current_GS3_2630 || 
                displayInfo == Models.DisplayInfo.Previous_GS3_2630 || 
                displayInfo == Models.DisplayInfo.Current_Command_Center)
            {
                return new SpatialCatalogCurrentConverter();
            }
			
			return new SpatialCatalogPreviousConverter();
        }
    }
}
