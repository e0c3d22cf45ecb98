namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IConnection
    {
        /// <summary>
        /// A connection links two connectors, one on each side.
        /// </summary>
        IConnector From { get; }

        IConnector To { get; }
    }
}
