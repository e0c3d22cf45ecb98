namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <summary>
    /// Enumeration of flag types
    /// </summary>
    public enum FlagType
    {
        /// <summary>
        /// Point is zero; Line and Area follow implicitly.
        /// </summary>
        Point = 0,
        Line,
        Area
    }
}
