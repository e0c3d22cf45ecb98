namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IBrandedEntity : INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>, IReferenceID
    {
        /// <summary>
        /// Brand shared by products and varieties.
        /// </summary>
        IBrand Brand { get; set; }
    }
}
