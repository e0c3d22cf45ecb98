/*
 * For each AB curve in the list, rebuilds its tram line attributes from the curve's
 * TramLineAttribute value; a null list is skipped, and each item must be an ABCurveType or the
 * cast in the loop throws.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public class SpatialCatalogCurrentConverter : ISpatialCatalogConverter
    {
        public void Set(IList<IABCurve> abCurves)
        {
            if (abCurves != null)
            {
                foreach (ABCurveType abCurveType in abCurves)
                {
                    abCurveType._TramLineAttributes = TramLineAttributeType.Create(abCurveType.TramLineAttribute);
                }

            }
        }
    }
}
