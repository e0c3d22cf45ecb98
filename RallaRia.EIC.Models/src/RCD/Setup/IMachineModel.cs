/*
 * A named, Guid-keyed machine model: its definition, numeric model ID, machine type and a list of
 * function types as defined-type values.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IMachineModel : INamedEntity<Guid>
    {
        IMachineDefinition MachineDefinition { get; set; }
        int ModelID { get; set; }
        IMachineType MachineType { get; set; }

        IList<DefinedTypeValue> FunctionTypes { get; set; }
    }
}
