/*
 * Holds an implement's automation settings: skip pattern and skipped-track count, headland and
 * passable coverage settings with their matching boundary sequences, turn radius and end-turn
 * offset.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IImplementAutomationSettings
    {
        DefinedTypeValue SkipPattern { get; set; }

        DefinedTypeValue HeadlandCoverageSetting { get; set; }

        DefinedTypeValue PassableCoverageSetting { get; set; }

        VariableNumber TurnRadius { get; set; }

        VariableNumber EndTurnOffset { get; set; }

        IImplementBoundarySequences BoundarySequences { get; set; }

        int NumberOfSkippedTracks { get; set; }
    }
}
