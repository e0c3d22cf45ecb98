using System.IO;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>Represents a method that takes a file path, and performs an actions on it.</summary>
    /// <param name="filePath">A full or relative path to the file.</param>
    public delegate void FileHandler(string filePath);

    /// <summary>Takes a stream and performs an actions on it.</summary>
    /// <param name="stream">A MemoryStream or FileStream.</param>
    public delegate void StreamHandler(Stream stream);

    /// <summary>Takes a file path and returns a new FileStream.</summary>
    /// <param name="filePath">Full or relative path to the file.</param>
    /// <returns>A FileStream instance.</returns>
    public delegate FileStream FileStreamCreator(string filePath);
}
