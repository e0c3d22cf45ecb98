using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IBoundarySequence
    {
        /// <summary>
        /// Sequences run at entry and exit, each shifted by its own offset.
        /// </summary>
        ISequence EnterSequence { get; set; }

        VariableNumber EnterSequenceOffset { get; set; }

        ISequence ExitSequence { get; set; }

        VariableNumber ExitSequenceOffset { get; set; }
    }
}
