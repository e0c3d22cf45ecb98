/*
 * Declares a converter that takes lists of setup fields and implements through two Set overloads.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters
{
    public interface ISetupConverter
    {
        void Set(IList<IField> fields);
        void Set(IList<IImplement> implements);
    }
}
