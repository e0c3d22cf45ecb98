namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A GSD log file (pfdata/*.gsd) read into the import model.
    /// </summary>
    public interface IGSDStream : IGSxStream, IGSxImportModel
    {
    }
}
