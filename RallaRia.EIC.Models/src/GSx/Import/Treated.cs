namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Data type settings for Pesticide Session Section State indication
    /// </summary>
    public enum Treated
    {
        /// <summary>
        /// Zero is Y, so the default reads as treated.
        /// </summary>
        Y = 0,
        N = 1,
        U = 2,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Planted = 3
    }
}
