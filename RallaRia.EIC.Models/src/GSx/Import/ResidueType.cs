/*
 * Undefined is 0 and Chop is 1, so Spread, ChopAndSpread and Windrow get 2, 3 and 4.
 */
namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Residue condition 
    /// </summary>
    public enum ResidueType
    {
        Undefined = 0,
        Chop = 1,
        Spread,
        ChopAndSpread,
        Windrow,
    }
}
