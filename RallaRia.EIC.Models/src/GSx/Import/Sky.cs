namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Current Sky Condition
    /// </summary>
    public enum Sky
    {
        /// <summary>
        /// Sunny is the default (zero) value.
        /// </summary>
        Sunny = 0,
        Cloudy,
        PartlyCloudy,
        Rain,
        Snow,
    }
}
