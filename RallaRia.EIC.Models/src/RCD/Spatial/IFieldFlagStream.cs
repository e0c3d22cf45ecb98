/*
 * Field-scoped stream of flag session layers, searchable by field, with import, export and
 * validation contracts.
 */
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IFieldFlagStream : IRcdStream, ITargetStream, IImport, IExport, IValidate, IFieldEntity, ISearchableByFieldEntity<Setup.IField>
    {
        IList<IFlagSessionLayer> FlagSessionLayers { get; set; }
    }
}
