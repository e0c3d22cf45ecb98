namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <summary>
    /// Enumeration of chemical mixture types
    /// </summary>
    public enum ChemicalType
    {
        /// <summary>
        /// Carrier is zero; the remaining values are implicit.
        /// </summary>
        Carrier = 0,
        Additive,
        Fungicide,
        GrowthRegulator,
        Herbicide,
        Insecticide,
        NitrogenStablilizer,

        // The out-of-box entries that 011's MasterSetup names.
        Liquid,
        Dry,
        Custom,
        Solid,
        Fumigant,
        Gas,
        Oil,
    }
}
