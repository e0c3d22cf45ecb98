using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// Interface for import adapters
	/// </summary>
	public interface IImportConfiguration
	{
		/// <summary>
		/// Imports all available files into a single data collection object
		/// </summary>
		EicDataModelRoot ImportEntities(TargetStream stream);
		
		/// <summary>
		/// Completes the import process 
		/// </summary>
		void CompleteOperation();
       
        /// <summary>
        /// Get Available Streams based on the current operation
        /// </summary>
        /// <returns>TargetStream</returns>
        TargetStreams GetAvailableStreams();
	}
}
