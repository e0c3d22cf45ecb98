namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IImplementModel : INamedEntity<System.Guid>, IEntity<System.Guid>
    {      
        IImplementDefinition ImplementDefinition { get; set; }

        /// <summary>
        /// ModelID is an int while the entity key is a Guid.
        /// </summary>
        int ModelID { get; set; }

        IImplementType ImplementType { get; set; }
    }
}
