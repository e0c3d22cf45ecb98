using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// Interface for export adapters
	/// </summary>
	public interface IExportConfiguration
	{
		/// <summary>
		/// Exports the given data collection
		/// </summary>
		void ExportEntities(EicDataModelRoot data);

		/// <summary>
		/// Completes the Export Process
		/// </summary>
		void CompleteOperation();
	}
}
