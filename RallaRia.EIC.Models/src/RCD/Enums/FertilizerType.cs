namespace RallaRia.EIC.Models.RCD.Enums
{
    public enum FertilizerType
    {
        /// <summary>
        /// Manure takes 1 implicitly.
        /// </summary>
        Fertilizer = 0,
        Manure,

        // The out-of-box entries that 011's MasterSetup names.
        Custom,
        NPK,
    }
}
