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
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        DRY = Dry,
        WET = Wet,
        CLODDY = Cloddy,
        MUDDY = Muddy,
        FROZEN = Frozen,
        NOT_MONITORED = Unknown
    }
}
