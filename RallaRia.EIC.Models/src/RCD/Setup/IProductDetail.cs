/*
 * A named product detail with a detail type, holding a variable number and a boolean, each with a
 * read-only Is flag.
 */
using System;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProductDetail : INamedStateEntity<Guid>
    {
        ProductDetailType Type { get; set; }

        bool IsVariableValue { get; }
        VariableNumber VariableValue { get; set; }

        bool IsBooleanValue { get; }
        bool BooleanValue { get; set; }
    }
}
