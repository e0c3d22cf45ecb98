/*
 * Gives fixed integer tags to measured, target and totalled quantities such as moisture, wet and
 * dry weights and yields, application, solution and seed rates, depths, elevation, minimum and
 * maximum weights, and a recording state.
 */
namespace RallaRia.RepresentationSystem
{
    /// <summary>
    /// Every member has an explicit value, so neither declaration order nor gaps between values
    /// (there is no 0x26 or 0x2a) affect a tag; changing a number changes the integer seen by any
    /// code that casts between these tags and int.
    /// </summary>
    public enum DomainTags : int
    {
        Moisture = 0x6,
        DryYieldBale = 0x23,
        WetWeight = 0x24,
        WetWeightPerArea = 0x25,
        WetVolumePerArea = 0x27,
        DryWeight = 0x28,
        DryWeightPerArea = 0x29,
        DryYield = 0x2b,
        AppRateMassMetered = 0x2c,
        AppRateMassMeasured = 0x2d,
        AppRateMassControl = 0x2e,
        AppRateMassTarget = 0x2f,
        /// <summary>
        /// These two are listed after the mass application rates but are numbered below them, at
        /// 0x1f and 0x20.
        /// </summary>
        SolutionRateLiquid = 0x1f,
        SolutionRateMass = 0x20,
        AppRateVolumeMetered = 0x30,
        AppRateVolumeMeasured = 0x31,
        AppRateVolumeControl = 0x32,
        AppRateVolumeTarget = 0x33,
        AppHeightTarget = 0x34,
        TillageDepthTarget = 0x35,
        SeedRateMassMetered = 0x36,
        SeedRateMassMeasured = 0x37,
        SeedRateMassControl = 0x38,
        SeedRateMassTarget = 0x39,
        SeedRateSeedsMetered = 0x3a,
        SeedRateSeedsMeasured = 0x3b,
        SeedRateSeedsControl = 0x3c,
        SeedRateSeedsTarget = 0x3d,
        SeedDepthTarget = 0x3e,
        TotalQuantityAppliedMass = 0x44,
        TotalQuantityAppliedVolume = 0x45,
        TotalSeedQuantityAppliedSeed = 0x46,
        TotalSeedQuantityAppliedMass = 0x47,
        Elevation = 0x4a,
        TotalYieldVolume = 0x65,
        TotalDryWeightPerArea = 0x66,
        TotalWetWeightPerArea = 0x67,
        TotalYieldWetVolume = 0x68,
        TotalYieldBale = 0x69,
        MinimumDryWeight = 0x6c,
        MaximumDryWeight = 0x6d,
        MinimumDryWeightPerArea = 0x6e,
        MaximumDryWeightPerArea = 0x6f,
        MinimumWetWeight = 0x77,
        MaximumWetWeight = 0x78,
        MinimumWetWeightPerArea = 0x79,
        MaximumWetWeightPerArea = 0x7a,
        /// <summary>
        /// This is the only member written in decimal, and 1003 is far above the hex tags, which
        /// end at 0x7a.
        /// </summary>
        RecordingState = 1003,
    }
}
