namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IImplement : IEquipment<IImplementType, IImplementDefinition, IImplementModel>
    {
        /// <summary>
        /// Name given by the implement.
        /// </summary>
        string ISOName { get; set; }
    }
}
