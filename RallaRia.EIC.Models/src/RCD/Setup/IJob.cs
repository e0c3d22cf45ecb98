/*
 * A planned job: a named, Guid-keyed entity with notes, sequence, status, planned date, one task,
 * and lists of field definitions and job notes.
 */
using System;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IJob : INamedEntity<Guid>
    {
        string Notes { get; set; }
        int Sequence { get; set; }
        JobStatus Status { get; set; }
        DateTime PlannedDate { get; set; }
        IJobTask Task { get; set; }
        IList<IJobFieldDefinition> FieldDefinitions { get; set; }
        IList<IJobNote> JobNotes { get; set; }
    }
}
