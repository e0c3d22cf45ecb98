/*
 * Declares a converter whose only member takes a list of AB curves.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public interface ISpatialCatalogConverter
    {
        void Set(IList<IABCurve> abCurves);
    }
}
