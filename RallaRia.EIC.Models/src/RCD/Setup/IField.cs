namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IField : INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>, ILandUnit
    {
        /// <summary>
        /// Field belongs to a farm and is also a land unit.
        /// </summary>
        IFarm Farm { get; set; }

        string Comment { get; set; }
    }
}
