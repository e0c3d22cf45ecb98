/*
 * Leaves AB curves untouched, so they keep whatever tram line attributes they already hold.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
	public class SpatialCatalogPreviousConverter : ISpatialCatalogConverter
    {
        public void Set(IList<IABCurve> abCurves)
        {
            //nothing to set for this converter
        }
    }
}
