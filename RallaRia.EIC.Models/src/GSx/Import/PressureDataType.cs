namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Data Type of the Pressure Data Log
    /// </summary>
    public enum PressureDataType
    {
        /// <summary>
        /// NoType is pinned at 999, apart from the implicit 0 to 2.
        /// </summary>
        Liquid = 0,
        Air,
        Vacuum,
        NoType = 999
    }
}
