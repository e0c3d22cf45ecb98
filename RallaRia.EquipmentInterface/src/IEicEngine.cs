using System.Collections.Specialized;
using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface
{
    /// <summary>
	/// Engine that Abstracts the underlying EIC
	/// </summary>
	public interface IEicEngine
	{
        /// <summary>
        /// Initializes the engine
        /// </summary>
        void Initialize();

        /// <summary>
        /// Returns the available adapters for a given 
        /// operation type, Import, Export or Bidirectional
        /// </summary>
        /// <param name="operationType">The ProviderType for a give 
        /// engine</param>
        /// <returns>Collection of available Providers </returns>
        NameValueCollection GetAvailableProviders(OperationType operationType);

        /// <summary>
        /// Gets the runtime supported properties for the given provider
        /// by name.
        /// </summary>
        /// <param name="providerName">Name of the adapter registered in the ImportExportEngine</param>
        /// <returns>Collection of available properties</returns>
        NameValueCollection GetProviderProperties(string providerName);

        /// <summary>
        /// Sets the runtime supported properties for the given provider
        /// by name
        /// </summary>
        /// <param name="properties">Properties to set on the adapter</param>
        /// <param name="providerName">Name of the adapter registered in the ImportExportEngine</param>
        /// <returns>true if the adapter was partially or fully configured</returns>
        bool SetProviderProperties(string providerName, NameValueCollection properties);

        /// <summary>
        /// Returns the available streams for the given adapter according
        /// the the given transfer file format
        /// </summary>
        /// <param name="providerName">Name of the adapter registered in the ImportExportEngine</param>
        /// <returns>List of available streams</returns>
        TargetStreams GetAvailableStreams(string providerName);


        /// <summary>
        /// Performs an export using the given adapter on all EicEntities
        /// in the IDataModelRoot object
        /// </summary>
        /// <param name="providerName">Name of the adapter registered in the ImportExportEngine</param>
        /// <param name="data">The collection of data to export</param>
        /// <param name="displayErrors">true if the user should be notified of error/warning/information; otherwise false.</param>
        void Export(string providerName, EicDataModelRoot data, bool displayErrors); 
	}
}
