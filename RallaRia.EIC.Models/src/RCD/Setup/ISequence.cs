/*
 * A named, Guid-keyed, ordered list of function definitions.
 */
using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ISequence : INamedEntity<Guid>
    {
        IList<IFunctionDefinition> FunctionDefinitions { get; set; }
    }
}
