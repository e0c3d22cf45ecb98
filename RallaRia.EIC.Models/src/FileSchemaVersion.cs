/*
 * Holds three version descriptors for a file schema (content, unit of measure and representation
 * system), assigned once by the constructor and read-only to callers.
 */
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.Models
{
	internal class FileSchemaVersion : RCD.IFileSchemaVersion
	{
		#region Constructors

		/// <summary>
		/// Arguments are stored as given with no null check, so any property may return null.
		/// </summary>
		public FileSchemaVersion(IVersionInfo fileSchemaContentVersion, IVersionInfo unitOfMeasureVersion,
		                         IVersionInfo representationSystemVersion)
		{
			ContentVersion = fileSchemaContentVersion;
			UnitOfMeasureVersion = unitOfMeasureVersion;
			RepresentationSystemVersion = representationSystemVersion;


		}

		#endregion
		#region Public Properties

		public IVersionInfo RepresentationSystemVersion { get; private set; }

		public IVersionInfo UnitOfMeasureVersion { get; private set; }

		public IVersionInfo ContentVersion { get; private set; }

		#endregion
	}
}
