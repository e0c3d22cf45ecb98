namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IFertilizer : IProduct, IBrandedEntity, INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>
    {
        /// <summary>
        /// Fertilizer type, read-only.
        /// </summary>
        IProductType FertilizerType { get; }
    }
}
