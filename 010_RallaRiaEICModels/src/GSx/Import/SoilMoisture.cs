namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Soil Moisture Conditions
    /// </summary>
    public enum SoilMoisture
    {
        /// <summary>
        /// Unknown is zero; Undefined takes 6 implicitly.
        /// </summary>
        Unknown = 0,
        Dry,
        Wet,
        Cloddy,
        Muddy,
        Frozen,
        Undefined,
    }
}
