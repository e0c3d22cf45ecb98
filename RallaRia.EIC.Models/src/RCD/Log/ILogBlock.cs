namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogBlock
    {
        /// <summary>
        /// Each log block pairs configuration with the data it describes.
        /// </summary>
        ILogConfigurationBlock ConfigBlock { get; }

        ILogDataBlock DataBlock { get; }
    }
}
