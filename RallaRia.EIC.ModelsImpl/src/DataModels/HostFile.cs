using System;
using System.IO;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>
    /// The file on a card that names the host application that last wrote to the card: the host
    /// id on one line, in the card folder.
    /// </summary>
    internal class HostFile
    {
        private const string FileName = "host.id";

        private readonly string _filePath;
        private readonly Guid _hostId;

        public HostFile(string cardPath, Guid hostId)
        {
            ModelUtil.VerifyNotNull(cardPath, "cardPath");
            _filePath = Path.Combine(cardPath, FileName);
            _hostId = hostId;
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        /// <summary>
        /// Writes the host id, creating the card folder when it is missing.
        /// </summary>
        public void Write()
        {
            string dir = Path.GetDirectoryName(_filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(_filePath, _hostId.ToString("D"));
        }
    }
}
