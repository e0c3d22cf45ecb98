namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Data Type of the Harvest DataLog records
    /// </summary>
    public enum HarvestDataType
    {
        /// <summary>
        /// NoType is pinned at 999, so members added before it get implicit values.
        /// </summary>
        Mass = 0,
        Moisture,
        Protein,
        NoType = 999
    }
}
