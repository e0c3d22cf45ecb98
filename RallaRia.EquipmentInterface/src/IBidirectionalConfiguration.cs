using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface
{
    /// <summary>
	/// Interface for bidirectional adapters
	/// </summary>
	public interface IBidirectionalConfiguration
	{
		/// <summary>
		/// Exports the given data collection
		/// </summary>
		void ExportEntities(EicDataModelRoot data);

		/// <summary>
		/// Imports the entities of the given stream into a single data collection object
		/// </summary>
		EicDataModelRoot ImportEntities(TargetStream stream);

        /// <summary>
        /// Completes the operation
        /// </summary>
        void CompleteOperation();

        /// <summary>
        /// Get Available Streams based on the current operation
        /// </summary>
        /// <returns>TargetStreams</returns>
        TargetStreams GetAvailableStreams();
	}
}
