using System.IO;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Its directory holds the pfsetup folder, which contains that client's farm names file.
    /// </summary>
    public class ClientEntity : SetupEntity
    {
        static string _pfSetup = "pfsetup";

        public ClientEntity(int tag, string name, string directory)
            : base(tag, name, directory)
        {
        }

        // Methods
        /// <summary>
        /// Gets the farm of the client.
        /// </summary>
        /// <param name="tag">The tag of the farm.</param>
        /// <returns>The wanted farm.</returns>
        public FarmEntity GetFarm(int tag)
        {
            // Returns null when the file is missing or the tag is not found.
            FarmFile setupFile = new FarmFile(Path.Combine(FileDirectory, _pfSetup));
            return setupFile.ReadEntity(tag) as FarmEntity;
        }
    }
}
