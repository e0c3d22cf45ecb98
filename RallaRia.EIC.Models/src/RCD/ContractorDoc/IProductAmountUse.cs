/*
 * Pairs a product with its rate of use and the provided amount used, both as VariableNumber
 * values.
 */
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface IProductAmountUse
    {
        IProduct Product { get; }
        VariableNumber RateUse { get; }
        VariableNumber ProvidedAmountUse { get; }
    }
}
