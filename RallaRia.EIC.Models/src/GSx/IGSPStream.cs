namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A prescription file written from the export model.
    /// </summary>
    public interface IGSPStream : IGSxStream, IGSxExportModel
    {
    }
}
