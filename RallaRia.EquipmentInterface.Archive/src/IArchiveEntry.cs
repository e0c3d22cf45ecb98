using System;
namespace RallaRia.EquipmentInterface.Archive
{
	/// <summary>
	/// Describes an entry of the archive.
	/// </summary>
	public interface IArchiveEntry
	{
		/// <summary>
		/// Gets or Sets the literal filename of this file
		/// </summary>
		string EntryFileName { get; set; }

		/// <summary>
		/// Gets or Sets the Entry Name
		/// </summary>
		string EntryName { get; set; }

		/// <summary>
		/// Gets or Sets the date an ArchiveEntry's own data start time.
		/// </summary>
		DateTime ContentDate { get; set; }

		/// <summary>
		/// Gets or Sets the date a File Entry is created.
		/// </summary>
		DateTime EntryDate { get; set; }

		/// <summary>
		/// Gets or Sets the type of entry type None, Documentation, or Guidance
		/// </summary>
		EntryType EntryType { get; set; }

		/// <summary>
		/// The contents must be set, with a non-null data element, before IsValid can return true
		/// or Pack and ConstructFileName can run.
		/// </summary>
		ArchiveContents EntryContents { get; set; }

		/// <summary>
		/// Gets or Sets the archiveId.
		/// </summary>
		Guid EntryId { get; set; }

		/// <summary>
		/// Gets the CRC for the entry
		/// </summary>
		long CRC { get; }

		/// <summary>
		/// Gets or Sets Legacy Identification if it exists
		/// </summary>
		ILegacyIdentification LegacyIdentification { get; set; }

		/// <summary>
		/// Check to make sure the whole entry is valid
		/// </summary>
		/// <returns></returns>
		bool IsValid();

		/// <summary>
		/// Set the file name internally if it hasn't already been set.
		/// </summary>
		/// <param name="archivePath"></param>
		void ConstructFileName(string archivePath);

		/// <summary>
		/// Pack the contents of the archive to the path and set the literal file name
		/// </summary>
		/// <param name="path"></param>
		void Pack(string path);
	}
}
