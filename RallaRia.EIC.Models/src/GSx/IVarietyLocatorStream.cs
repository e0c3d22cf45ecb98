namespace RallaRia.EIC.Models.GSx
{
    /// <summary>
    /// A variety locator file written from the export model.
    /// </summary>
    public interface IVarietyLocatorStream : IGSxStream, IGSxExportModel
    {
    }
}
