/*
 * Extends the entity processor with an overload that sets references from a given setup.
 */
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public interface IRcdEntityProcessor : IEntityProcessor
    {
        void SetReferences(ISetup setup);
    }
}
