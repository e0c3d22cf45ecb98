namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IImplementBoundarySequences
    {
        /// <summary>
        /// Separate sequences for headland and passable boundaries.
        /// </summary>
        IBoundarySequence HeadlandSequence { get; set; }

        IBoundarySequence PassableSequence { get; set; }
    }
}
