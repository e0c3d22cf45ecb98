/*
 * One fuel diary entry, identified by a Guid, holding a ticket status plus tank level, engine
 * hours and fuel amount as VariableNumber values.
 */
using System;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface IFuelDiaryLogBlock : IEntity<Guid>
    {
        TicketStatus TicketStatus { get; }
        VariableNumber TankLevel { get; }
        VariableNumber EngineHours { get; }
        VariableNumber FuelAmount { get; }
    }
}
