namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Harvest Load Processing Locations
    /// </summary>
    public enum LoadExtent 
    {
        /// <summary>
        /// Implicit values are 0, 1 and 2, so member order matters.
        /// </summary>
        Truck = 0,
        Tank,
        Field,
    }
}
