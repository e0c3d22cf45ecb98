using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using System;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    /// <summary>
    /// TankNumber tells apart the tanks within a session.
    /// </summary>
    public interface ITankMix : IEntity<Guid>
    {
        int TankNumber { get; }
        VariableNumber PlannedArea { get; }   // Amount of area, tank load was planned to be used for.
        VariableNumber SprayedArea { get; }   // Amount of area, tank load was actually used for.
        VariableNumber StartTankLevel { get; }
        VariableNumber StopTankLevel { get; }
        VariableNumber TargetRate { get; }
        VariableNumber AverageRate { get; }
        ITankMixAmountUse AmountUsed { get; }
        ITankMixLeftover Leftover { get; }
    }
}
