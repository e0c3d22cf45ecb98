namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Current Tillage Practice
    /// </summary>
    public enum TillageType
    {
        /// <summary>
        /// Unknown is declared last but is zero; the implicit members run from 1 to 6.
        /// </summary>
        NoTillStripTill = 1,
        RidgeTill,
        MulchTill,
        ReducedTill,
        Conventional,
        Undefined,
        Unknown = 0,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        NOT_MONITORED = Unknown
    }
}
