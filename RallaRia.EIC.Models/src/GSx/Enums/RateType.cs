namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Rate type.
    /// </summary>
    public enum RateType
    {
        /// <summary>
        /// Represents a measured rate.
        /// </summary>
        measured = 1,

        /// <summary>
        /// Represents a mapped rate
        /// </summary>
        mapped = 2,

        /// <summary>
        /// Represents a prescription rate.
        /// </summary>
        target = 3,

        /// <summary>
        /// Represents a metered rate (scale of the hopper)
        /// </summary>
        metered = 4,

        /// <summary>
        /// Prescription rate with no accompanying binary file. Keepin this only for backwards compatability.
        /// </summary>
        targetNoBinary = 9,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Measured = measured,
        Target = target,
        Metered = metered,
        Control = 5,
        TargetCapable = 6,
        Flow = 7
    }
}
