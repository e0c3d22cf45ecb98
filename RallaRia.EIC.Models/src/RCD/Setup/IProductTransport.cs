/*
 * A transport carrying a branded product or a product mix, with a product class and a read-only Is
 * flag for each.
 */
using System;

using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProductTransport : ITransport
    {
        TransportProductClass ProductClass { get; set; }

        Boolean IsProduct { get; }
        IBrandedEntity Product { get; set; }

        Boolean IsProductMix { get; }
        IProductMix ProductMix { get; set; }
    }
}
