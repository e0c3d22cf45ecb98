/*
 * The carrier product of a mix, exposed read-only.
 */
using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProductMixCarrier
    {
        IProduct Product { get; }
    }
}
