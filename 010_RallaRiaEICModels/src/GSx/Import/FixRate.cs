namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Equipment rate control status
    /// </summary>
    public enum FixRate
    {
        /// <summary>
        /// Zero is on, so a default value means rate control is on.
        /// </summary>
        on = 0,
        off = 1,
    }
}
