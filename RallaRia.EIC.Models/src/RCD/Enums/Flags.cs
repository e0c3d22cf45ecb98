namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <summary>
    /// Used for creating flags with defaults
    /// </summary>
    public enum Flags
    {
        /// <summary>
        /// Presets for creating default flags: Rocks is 0 and Weeds is 1.
        /// </summary>
        Rocks = 0,
        Weeds,

        // The out-of-box entries that 011's MasterSetup names.
        Yellow,
        Red,
    }
}
