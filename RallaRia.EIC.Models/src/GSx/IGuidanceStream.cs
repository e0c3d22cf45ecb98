namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A guidance file (pflines/ablines.dat, circles.dat) read into the import model.
    /// </summary>
    public interface IGuidanceStream : IGSxStream, IGSxImportModel
    {
    }
}
