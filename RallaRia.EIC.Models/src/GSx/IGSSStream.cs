namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A setup file (.gss) written from the export model.
    /// </summary>
    public interface IGSSStream : IGSxStream, IGSxExportModel
    {
    }
}
