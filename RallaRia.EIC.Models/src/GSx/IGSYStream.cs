namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A GSY yield file (pfdata/*.gsy) read into the import model.
    /// </summary>
    public interface IGSYStream : IGSxStream, IGSxImportModel
    {
    }
}
