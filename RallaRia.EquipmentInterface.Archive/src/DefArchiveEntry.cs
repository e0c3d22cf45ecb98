using System;
using System.IO;
namespace RallaRia.EquipmentInterface.Archive
{
	/// <summary>
	/// Default implementation of an archive entry
	/// </summary>
	public class DefArchiveEntry : IArchiveEntry
	{
		#region class members
		/// <summary>
		/// Holds the start time of the entry's data
		/// </summary>
		private DateTime _contentDate;

		/// <summary>
		/// Holds the date the entry was created
		/// </summary>
		private DateTime _entryDate;

		/// <summary>
		/// Holds the type of entry
		/// </summary>
		private EntryType _entryType;

		/// <summary>
		/// Holds the contents of the entry
		/// </summary>
		private ArchiveContents _archiveContents;

		/// <summary>
		/// Holds the legacy identification
		/// </summary>
		private ILegacyIdentification _legacyTags;

		/// <summary>
		/// Holds the entry name
		/// </summary>
		private string _entryName = string.Empty;

		/// <summary>
		/// Holds the entry id
		/// </summary>
		private Guid _entryId = Guid.Empty;

		/// <summary>
		/// Holds the literal file name
		/// </summary>
		private string _entryFileName = string.Empty;
		#endregion

		#region constructors
		public DefArchiveEntry()
		{
		}

		/// <summary>
		/// The entry id stays Guid.Empty with this overload.
		/// </summary>
		public DefArchiveEntry(string entryName, DateTime contentDate, DateTime entryDate, EntryType entryType, string fileName, ArchiveContents archiveContents)
		{
			_entryName = entryName;
			_contentDate = contentDate;
			_entryDate = entryDate;
			_entryType = entryType;
			_entryFileName = fileName;
			_archiveContents = archiveContents;
		}

		public DefArchiveEntry(string entryName, DateTime contentDate, DateTime entryDate, EntryType entryType, string fileName, ArchiveContents archiveContents, Guid entryId)
		{
			_entryName = entryName;
			_contentDate = contentDate;
			_entryDate = entryDate;
			_entryType = entryType;
			_entryFileName = fileName;
			_archiveContents = archiveContents;
			_entryId = entryId;
		}
		#endregion

		#region Accessors/Modifiers
		/// <summary>
		/// Gets or Sets the literal filename of this file
		/// </summary>
		public string EntryFileName
		{
			get { return _entryFileName; }
			set { _entryFileName = value; }
		}

		/// <summary>
		/// Gets or Sets the Entry Name
		/// </summary>
		public string EntryName
		{
			get { return _entryName; }
			set { _entryName = value; }
		}

		/// <summary>
		/// Gets or Sets the entry's own data start time.
		/// </summary>
		public DateTime ContentDate
		{
			get { return _contentDate; }
			set { _contentDate = value; }
		}

		/// <summary>
		/// Gets or Sets the date the entry is created.
		/// </summary>
		public DateTime EntryDate
		{
			get { return _entryDate; }
			set { _entryDate = value; }
		}

		/// <summary>
		/// Gets or Sets the type of entry
		/// </summary>
		public EntryType EntryType
		{
			get { return _entryType; }
			set { _entryType = value; }
		}

		/// <summary>
		/// Gets or Sets the contents of the entry
		/// </summary>
		public ArchiveContents EntryContents
		{
			get { return _archiveContents; }
			set { _archiveContents = value; }
		}

		/// <summary>
		/// Gets or Sets the entry id
		/// </summary>
		public Guid EntryId
		{
			get { return _entryId; }
			set { _entryId = value; }
		}

		/// <summary>
		/// Gets the CRC for the entry
		/// </summary>
		public long CRC
		{
			// This throws NullReferenceException when no contents have been assigned.
			get { return EntryContents.CRC; }
		}

		/// <summary>
		/// Gets or Sets Legacy Identification if it exists
		/// </summary>
		public ILegacyIdentification LegacyIdentification
		{
			get { return _legacyTags; }
			set { _legacyTags = value; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Check to make sure the whole entry is valid
		/// </summary>
		/// <returns></returns>
		public bool IsValid()
		{
			bool valid = true;
			// A default DateTime equals 1 January of year 1, so a content or entry date that was
			// never assigned makes the entry invalid.
			if (EntryName.Length == 0 ||
				EntryType == EntryType.None ||
				DateTime.Equals(ContentDate, new DateTime(1, 1, 1)) ||
				DateTime.Equals(EntryDate, new DateTime(1, 1, 1)) ||
				EntryContents == null)
			{
				valid = false;
			}

			if (valid)
			{
				// Only a DirectoryInfo or a FileInfo array is checked on disk; any other non-null
				// data element passes.
				if (EntryContents.DataElement == null)
				{
					valid = false;
				}
				else if (EntryContents.DataElement is DirectoryInfo)
				{
					DirectoryInfo directory = (DirectoryInfo)EntryContents.DataElement;
					if (!directory.Exists)
					{
						valid = false;
					}
				}
				else if (EntryContents.DataElement is FileInfo[])
				{
					FileInfo[] files = (FileInfo[])EntryContents.DataElement;
					// Every file must exist. An empty array has nothing to check, so it stays
					// valid.
					foreach (FileInfo file in files)
					{
						if (!file.Exists)
						{
							valid = false;
						}
					}
				}
			}
			return valid;
		}

		/// <summary>
		/// Set the file name internally if it hasn't already been set.
		/// </summary>
		/// <param name="archivePath"></param>
		public void ConstructFileName(string archivePath)
		{
			// An existing file name is kept, so a name that was already set or built is never
			// replaced.
			if (EntryFileName.Length == 0)
			{
				EntryFileName = EntryContents.ConstructFileName(archivePath);
			}
		}

		/// <summary>
		/// Pack the contents of the entry to the archive path and set the literal file name
		/// </summary>
		/// <param name="archivePath"></param>
		public void Pack(string archivePath)
		{
			// The file name must be settled before packing, because the target path is the archive
			// path combined with it.
			if (EntryFileName.Length == 0)
			{
				EntryFileName = EntryContents.ConstructFileName(archivePath);
			}
			// A rooted EntryFileName would make Path.Combine ignore archivePath.
			EntryContents.Pack(Path.Combine(archivePath, EntryFileName));
		}
		#endregion
	}
}
