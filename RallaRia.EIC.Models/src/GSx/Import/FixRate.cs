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
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        None = 2
    }
}
