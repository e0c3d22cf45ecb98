/*
 * Describes a product mix as used in an operation: a locked flag, the solution rate, the template
 * mix, its carrier and its components.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IProductMixUse
    {
        bool Locked { get; }

        VariableNumber SolutionRate { get; }

        IProductMix Template { get; }

        IProductMixCarrier MixCarrier { get; }

        IList<IProductMixComponent> Components { get; }
    }
}
