namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Units for conveying product rate values via the ut_xx_map.bin synchronous stream.
    /// </summary>
    public enum RateUnit
    {
        /// <summary>
        /// Unknown is -1; the real units start at zero, so a default-initialised value means count
        /// per hectare, not unknown.
        /// </summary>
        Unknown = -1,
        CountPerHectare = 0,
        MassInGramsPerHectare = 1,
        VolumeInMillilitersPerHectare = 2,
        MassInKilogramsPerHectare = 3,
        VolumeInLitersPerHectare = 4,
        Percentage = 5,
        PressureInPascals = 6,
        PressureInKilopascals = 7,
        LengthInMillimeters = 8,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Default = Unknown,
        Seed = CountPerHectare,
        Grams = MassInGramsPerHectare,
        Kilograms = MassInKilogramsPerHectare,
        Milliliters = VolumeInMillilitersPerHectare,
        Liters = VolumeInLitersPerHectare,
        Percent = Percentage,
        Inches = LengthInMillimeters,
        MassPerArea = MassInKilogramsPerHectare,
        VolumePerArea = VolumeInLitersPerHectare
    }
}
