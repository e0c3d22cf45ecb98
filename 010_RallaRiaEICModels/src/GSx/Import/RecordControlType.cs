namespace RallaRia.EIC.Models.GSx.Import
{
    public enum RecordControlType
    {
        /// <summary>
        /// Header takes 1 implicitly.
        /// </summary>
        MtlFlow = 0,
        Header
    }
}
