namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IDefaultSeedLot
    {
        /// <summary>
        /// Default seed weight for the lot.
        /// </summary>
        ISeedWeight SeedWeight { get; set; }
    }
}
