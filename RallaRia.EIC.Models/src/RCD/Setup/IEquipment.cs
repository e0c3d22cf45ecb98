namespace RallaRia.EIC.Models.RCD.Setup
{    
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IEquipment<K, T, U> : INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>
    {
        /// <summary>
        /// Type is read-only; definition and model can be changed.
        /// </summary>
        string SerialNumber { get; set; }

        K EquipmentType { get; }

        T EquipmentDefinition { get; set; }

        U EquipmentModel { get; set; }
    }
}
