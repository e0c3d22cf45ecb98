namespace RallaRia.EIC.Models.GSx.Import
{
    public enum RecordControlType
    {
        /// <summary>
        /// Header takes 1 implicitly.
        /// </summary>
        MtlFlow = 0,
        Header,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Task = 2
    }
}
