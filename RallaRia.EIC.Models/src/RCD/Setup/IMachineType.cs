/*
 * A named, stateful machine type with a reference ID and its compatible implement types.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IMachineType : INamedStateEntity<Guid>, IReferenceID
    {
        IList<IImplementType> CompatibleImplementTypes { get; set; }
    }
}
