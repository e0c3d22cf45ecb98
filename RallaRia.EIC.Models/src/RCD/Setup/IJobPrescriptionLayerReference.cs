/*
 * Refers to a prescription layer by Guid, with its representation name and an operation number.
 */
using System;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IJobPrescriptionLayerReference
    {
        Guid RxLayerID { get; set; }
        String RxRepresentation { get; set; }
        Int32 OperationID { get; set; }
    }
}
