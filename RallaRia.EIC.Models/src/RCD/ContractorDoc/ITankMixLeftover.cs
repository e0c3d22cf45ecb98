/*
 * What remains in a tank: its level, its product mix, and whether that mix is a custom one.
 */
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITankMixLeftover
    {
        VariableNumber TankLevel { get; }
        IProductMix ProductMix { get; }
        bool IsCustomProductMix { get; }
    }
}
