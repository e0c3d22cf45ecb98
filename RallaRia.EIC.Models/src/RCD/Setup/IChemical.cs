namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IChemical : IProduct, IBrandedEntity, INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>
    {
        /// <summary>
        /// Restricted-use flag for the chemical.
        /// </summary>
        bool RestrictedUse { get; set; }

        IProductType ChemicalType { get; }
    }
}
