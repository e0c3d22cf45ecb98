/*
 * Seed-weight factors: seeds per container and per weight, and weight per thousand seeds and per
 * container.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ISeedWeight
    {
        VariableNumber SeedsPerContainer { get; set; }
        VariableNumber SeedsPerWeight { get; set; }
        VariableNumber WeightPerThousandSeeds { get; set; }
        VariableNumber WeightPerContainer { get; set; }
    }
    
}
