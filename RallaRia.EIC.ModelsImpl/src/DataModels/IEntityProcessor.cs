/*
 * Declares how entity references are set and then checked, with errors collected in a given
 * collection.
 */
using System.Collections.Generic;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    public interface IEntityProcessor
    {
        void SetReferences();

        bool ValidateReferences(ICollection<string> errors);
    }
}
