using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Locates setup data for local running code.
    /// </summary>
    public class SetupDataLocator
    {
        // Members
        string _setupLocation = string.Empty;

        // Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupDataLocator"/> class.
        /// </summary>
        /// <param name="setupLocation">The location of root setup files.</param>
        public SetupDataLocator(string setupLocation)
        {
            // Both null and empty are rejected, so every locate call has a base directory to work
            // from.
            if (string.IsNullOrEmpty(setupLocation))
            {
                throw new ArgumentNullException("setupLocation");
            }

            _setupLocation = setupLocation;
        }

        // Methods
        /// <summary>
        /// Locates the given clients information.
        /// </summary>
        /// <param name="tag">The tag of the client.</param>
        /// <returns>The given client.</returns>
        public ClientEntity LocateClient(int tag)
        {
            // The file is opened again on each call, and nothing is cached. Returns null when the
            // file is missing or no row has the tag.
            ClientFile setupFile = new ClientFile(_setupLocation);
            return setupFile.ReadEntity(tag) as ClientEntity;
        }

        /// <summary>
        /// Locates the given farm.
        /// </summary>
        /// <param name="tag">The tag of the farm.</param>
        /// <param name="client">The client to get the farm from.</param>
        /// <returns>The founded farm.</returns>
        public FarmEntity LocateFarm(int tag, ClientEntity client)
        {
            // The client must not be null. The farm is read from the pfsetup folder under the
            // client's directory.
            return client.GetFarm(tag);
        }

        /// <summary>
        /// Locates the given field.
        /// </summary>
        /// <param name="tag">The tag of the field.</param>
        /// <param name="farm">The farm to get the field from.</param>
        /// <returns>The founded field.</returns>
        public FieldEntity LocateField(int tag, FarmEntity farm)
        {
            // The farm must not be null. Fields are found only under this farm's own section of
            // the names file.
            return farm.GetField(tag);
        }
    }
}
