/*
 * One mix ingredient: a product and its solution rate, both read-only.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProductMixComponent
    {
        IProduct Product { get; }
        VariableNumber SolutionRate { get; }
    }
}
