using System.IO;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>
    /// Delegate for creating a <see cref="FileStream"/>.
    /// </summary>
    /// <param name="filePath">
    /// Card file path.
    /// </param>
    /// <param name="dirCreated">
    /// Full path to directory that was created as result of call.
    /// </param>
    /// <param name="fileCreated">
    /// Full path to file that was created as result of call.
    /// </param>
    /// <returns>
    /// A <see cref="FileStream"/> pointing to the specified file path with write permissions.
    /// </returns>
    public delegate FileStream ExportFileStreamCreator(string filePath, out string dirCreated, out string fileCreated);
}
