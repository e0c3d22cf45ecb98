using RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Crop ids that the GSD keywords treat specially. NoCrop (150) is the id the reader takes for
    /// an unset crop; Cotton is the legacy cotton tag. No id for baled hay appears in the code:
    /// Hay_Baled takes the first legacy tag that no crop uses.
    /// </summary>
    public enum FundamentalCropIdentifiers
    {
        Cotton = LegacyCropTag.Cotton,
        NoCrop = 150,
        Hay_Baled = 177
    }
}
