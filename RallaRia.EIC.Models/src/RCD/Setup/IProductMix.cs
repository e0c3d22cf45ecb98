/*
 * A named product mix: a carrier and a list of components, each with its own solution rate, plus a
 * lock flag, material class and overall solution rate.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProductMix : INamedStateEntity<Guid>
    {
        Boolean Locked { get; set; }
        MaterialClassification MaterialClassification { get; set; }
        VariableNumber SolutionRate { get; set; }
        IProductMixCarrier MixCarrier { get; set; }
        IList<IProductMixComponent> MixComponents { get; set; }
    }
}
