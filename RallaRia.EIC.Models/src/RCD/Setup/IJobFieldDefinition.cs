/*
 * Places one field inside a job, with that field's own notes, status, sequence, planned area and a
 * prescription layer reference.
 */
using System;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IJobFieldDefinition
    {
        String Notes { get; set; }
        IField Field { get; set; }
        JobStatus JobStatus { get; set; }
        Int32 FieldSequence { get; set; }
        VariableNumber PlannedFieldArea { get; set; }
        IJobPrescriptionLayerReference PrescriptionLayerReference { get; set; }
    }
}
