namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A GSB boundary file (pfdata/*.gsb) read into the import model.
    /// </summary>
    public interface IGSBStream : IGSxStream, IGSxImportModel
    {
    }
}
