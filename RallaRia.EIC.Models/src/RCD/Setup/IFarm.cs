namespace RallaRia.EIC.Models.RCD.Setup
{    
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IFarm : INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>
    {
        /// <summary>
        /// Farm belongs to a client.
        /// </summary>
        IClient Client { get; set; }
    }   
}
