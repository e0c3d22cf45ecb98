namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <summary>
    /// Enumeration of carrier types
    /// </summary>
    public enum CarrierType
    {
        /// <summary>
        /// Zero is Water; the remaining values are implicit, so order matters.
        /// </summary>
        Water = 0,
        DryFertilizer,
        LiquidFertilizer,
        WaterAndFertilizer,
        Solution_10_34_0,
        UAN_28_0_0,
        UAN_32_0_0,

        // The out-of-box entries that 011's MasterSetup names.
        LimeStone,
        Miscellaneous,
        Urea,
        Rice,
        Starter,
        Dry,
        Advantage,
    }
}
