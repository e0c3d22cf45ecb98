namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogDataBlock
    {
        /// <summary>
        /// Names what processes the data block.
        /// </summary>
        string Processor { get; }
    }
}
