/*
 * A named headland group with turn predictor and driven exterior flags and exterior and interior
 * offsets.
 */
using System;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IHeadlandGroup : INamedEntity<Guid>
    {
        Boolean IsTurnPredictor { get; set; }
        Boolean IsDrivenExterior { get; set; }

        VariableNumber ExteriorOffset { get; set; }
        VariableNumber InteriorOffset { get; set; }
    }
}
