/*
 * A named, stateful task linking a machine, operator, transport, a list of implements and a list
 * of operations, with a comment and a read-only MaxOperationCount.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ITask : INamedStateEntity<Guid>
    {
        Int32 MaxOperationCount { get; }
        String Comment { get; set; }
        IMachine Machine { get; set; }
        IOperator Operator { get; set; }
        ITransport Transport { get; set; }
        IList<IImplement> Implements { get; set; }
        IList<IOperation> Operations { get; set;  }
    }
}
