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
        NitrogenStablilizer
    }
}
