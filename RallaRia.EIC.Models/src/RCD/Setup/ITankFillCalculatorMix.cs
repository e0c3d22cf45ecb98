/*
 * A Guid-keyed tank fill plan for a product mix: an active flag plus planned area, rate and tank
 * size.
 */
using System;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ITankFillCalculatorMix : IEntity<Guid>
    {
        Boolean Active { get; set; }
        IProductMix ProductMix { get; set; }
        VariableNumber PlannedArea { get; set; }
        VariableNumber PlannedRate { get; set; }
        VariableNumber PlannedTankSize { get; set; }
    }
}
