/*
 * Field-level export stream, searchable by field, holding one variety locator layer and lists of
 * reference and prescription layers; its field Guid is read-only.
 */
using System;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IFieldExportStream : IRcdStream, ITargetStream, IImport, IExport, IValidate, ISearchableByFieldEntity<Setup.IField>
    {
        Guid FieldID { get; }

        IVarietyLocatorLayer VarietyLocatorLayer { get; set; }

        IList<IReferenceLayer> ReferenceLayers { get; set; }

        IList<IPrescriptionLayer> PrescriptionLayers { get; set; }
    }
}
