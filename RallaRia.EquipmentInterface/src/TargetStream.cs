using System;
using System.Collections.Specialized;
using System.IO;
using RallaRia.EquipmentInterface;
using RallaRia.EquipmentInterface.Archive;
using RallaRia.EquipmentInterface.Domain;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface
{
    /// <summary>
    /// The class encapsulates a data source for export to a target application.
    /// </summary>
    public class TargetStream : IArchiveEntry, System.IComparable
    {
        /// <summary>
        /// Holds the identifying name; the display name lives in _entryInfo.EntryName, and the two
        /// differ only when a constructor takes a separate display name.
        /// </summary>
        private string _name = String.Empty;
        private TargetApplication _targetApplication;
        private long _fileSize = 0;
        private Exception _exception = null;

        private DefArchiveEntry _entryInfo;
        private ILegacyIdentification _legacyIdentification;

		/// <summary>
		/// Default TargetStream constructor.
		/// </summary>
		/// <param name="name">The name of this target stream. This must be unique amongst all target streams created.</param>
		/// <param name="targetApplication">The TargetApplication that can export this target stream.</param>
		public TargetStream(string name, TargetApplication targetApplication)
		{
			if (name == null)
				ExceptionManager.Throw(new ArgumentNullException("name"));

			if (null == targetApplication)
				ExceptionManager.Throw(new ArgumentNullException("targetApplication"));

			_targetApplication = targetApplication;

			// The archive entry starts with the same string as both name and display name, and its
			// entry date is set to the moment of construction.
			_entryInfo = new DefArchiveEntry();
			_entryInfo.EntryName = name;
			_name = name;
			_entryInfo.EntryDate = System.DateTime.Now;
		}

        /// <summary>
        /// TargetStream constructor that provides a display name for the target stream that is different than the name used
        /// to identify the target stream in the represenation files.
        /// </summary>
        /// <param name="name">The name of this target stream. This must be unique amongst all target streams created.</param>
        /// <param name="displayName">The name of this target stream to be used when displaying to the user.</param>
        /// <param name="targetApplication">The TargetApplication that can export this target stream.</param>
        public TargetStream(string name, string displayName, TargetApplication targetApplication)
        {
            if (name == null)
				ExceptionManager.Throw(new ArgumentNullException("name"));

            if (displayName == null)
				ExceptionManager.Throw(new ArgumentNullException("displayName"));

            if (null == targetApplication)
				ExceptionManager.Throw(new ArgumentNullException("targetApplication"));

            _name = name;
            _targetApplication = targetApplication;

            _entryInfo = new DefArchiveEntry();
            // Only the display name goes into the archive entry; Name keeps the identifying name,
            // so the two can differ from here on.
            _entryInfo.EntryName = displayName;
            _entryInfo.EntryDate = System.DateTime.Now;
        }

		/// <summary>
		/// TargetStream constructor that provides a display name and file size and modification date for the target stream 
		/// that represents a directory of files to be exported.
		/// </summary>
		/// <param name="name">The name of this target stream. This must be unique amongst all target streams created.</param>
		/// <param name="displayName">The name of this target stream to be used when displaying to the user.</param>
		/// <param name="fileSize">The size of the files that make up this target stream.</param>
		/// <param name="fileDate">The date of the files that make up this target stream.</param>
		/// <param name="targetApplication">The TargetApplication that can export this target stream.</param>
		public TargetStream(string name, string displayName, long fileSize, DateTime fileDate, TargetApplication targetApplication)
		{
			if (name == null)
				ExceptionManager.Throw(new ArgumentNullException("name"));

			if (displayName == null)
				ExceptionManager.Throw(new ArgumentNullException("displayName"));

			if (null == targetApplication)
				ExceptionManager.Throw(new ArgumentNullException("targetApplication"));

			_name = name;
			_fileSize = fileSize;
			_targetApplication = targetApplication;

			_entryInfo = new DefArchiveEntry();
			_entryInfo.EntryName = displayName;
			// ContentDate is set only by this constructor; the other constructors leave it at its
			// default, which IsValid treats as invalid until it is set.
			_entryInfo.ContentDate = fileDate;
			_entryInfo.EntryDate = System.DateTime.Now;
		}

		/// <summary>
		/// Gets or sets the name of the file associated with this representation stream. Don't include a path.
		/// </summary>
		public string EntryFileName
		{
			get { return _entryInfo.EntryFileName; }
			set { _entryInfo.EntryFileName = value; }
		}

		/// <summary>
		/// Gets or sets the name of this representation stream or directory of streams. Don't include a path.
		/// </summary>
		public string EntryName
		{
			// Strips any directory part from the stored name, so a stored "data\field1.dat" reads
			// back as "field1.dat".
			get { return Path.GetFileName(_entryInfo.EntryName); }
			set { _entryInfo.EntryName = value; }
		}

		/// <summary>
		/// Gets or sets the date of the contents of the representation stream or directory of streams.
		/// </summary>
		public DateTime ContentDate
		{
			get { return _entryInfo.ContentDate; }
			set { _entryInfo.ContentDate = value; }
		}

		/// <summary>
		/// Gets or sets the date this representation stream or directory of streams was created or last modified
		/// </summary>
		public DateTime EntryDate
		{
			get { return _entryInfo.EntryDate; }
			set { _entryInfo.EntryDate = value; }
		}

		/// <summary>
		/// Gets or sets the type of representation stream - file or directory of files.
		/// </summary>
		public EntryType EntryType
		{
			get { return _entryInfo.EntryType; }
			set { _entryInfo.EntryType = value; }
		}

		/// <summary>
		/// Gets or sets the unique identifier for this representation stream or directory of streams
		/// </summary>
		public Guid EntryId
		{
			get { return _entryInfo.EntryId; }
			set { _entryInfo.EntryId = value; }
		}

        /// <summary>
        /// Gets or sets the contents of this representation stream or directory of representation streams.
        /// </summary>
        public ArchiveContents EntryContents
        {
            get { return _entryInfo.EntryContents; }
            set { _entryInfo.EntryContents = value; }
        }
        
        /// <summary>
        /// Gets the CRC for this representation stream or directory of representation streams.
        /// </summary>
        public long CRC
        {
            get { return _entryInfo.CRC; }
        }
        
        /// <summary>
        /// Gets or sets the Legacy Identification object.
        /// </summary>
        public ILegacyIdentification LegacyIdentification
        {
			get { return _legacyIdentification; }
			set { _legacyIdentification = value; }
        }

		/// <summary>
		/// Determines if this object is in a valid state.
		/// </summary>
		/// <returns>A value indicating whether this object is in a valid state.</returns>
		public bool IsValid()
		{
			bool valid = true;
			
			// A ContentDate or EntryDate equal to new DateTime(1, 1, 1) counts as never having
			// been set, so a stream from the first two constructors stays invalid until
			// ContentDate is assigned.
			if (EntryName.Length == 0 || 
				EntryType == EntryType.None ||
				DateTime.Equals(ContentDate, new DateTime(1, 1, 1)) ||
				DateTime.Equals(EntryDate, new DateTime(1,1,1)) ||
				EntryContents == null)
			{
				valid = false;
			}

			if (valid)
			{
				// This is reached only when EntryContents is non-null, because the first check
				// already cleared valid otherwise.
				if (EntryContents.DataElement == null)
				{
					// Can happen for zero-length representation streams in the archive
					valid = false;
				}
				else if (EntryContents.DataElement is DirectoryInfo)
				{
					DirectoryInfo dir = (DirectoryInfo)EntryContents.DataElement;
					if (!dir.Exists)
					{
						valid = false;
					}
				}
				else if (EntryContents.DataElement is FileInfo[])
				{
					FileInfo[] files = (FileInfo[])EntryContents.DataElement;
					// The loop does not stop early, so every file is checked but one missing file
					// is enough to make the stream invalid.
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
		/// Constructs the file name from the archive path and the repr. stream contents.
		/// </summary>
		/// <param name="archivePath">Path to the archive</param>
		public void ConstructFileName(string archivePath)
		{
			// An existing file name is kept, so calling this again after a name has been set, or
			// before Pack, changes nothing.
			if (EntryFileName.Length == 0)
			{
				EntryFileName = EntryContents.ConstructFileName(archivePath);
			}
		}
        
		/// <summary>
		/// Pack this representation stream into an archive.
		/// </summary>
		/// <param name="archivePath">Path to the archive</param>
		public void Pack(string archivePath)
		{
			// Same rule as ConstructFileName: a name is built only when none exists, so Pack
			// writes to the name already chosen if there is one.
			if (EntryFileName.Length == 0)
			{
				EntryFileName = EntryContents.ConstructFileName(archivePath);
			}

			// Pack the representation stream records
			EntryContents.Pack(Path.Combine(archivePath, EntryFileName));
		}

        /// <summary>
        /// Get or set the parameters for the target stream
        /// </summary>
        public NameValueCollection Parameters
        {
            get
            {
                // Parameters are held by the target application, so streams sharing one
                // application share the same parameters.
                return _targetApplication.GetParameters();
            }
            set
            {
				if (value == null)
					ExceptionManager.Throw(new ArgumentNullException("Parameters"));
					
                _targetApplication.SetParameters(value);
            }
        }

        /// <summary>
        /// The name of this target stream. This will be used in the represenation file.
        /// </summary>
        public virtual System.String Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// The name of this target stream that is displayed to the user when choosing what to export/import.
        /// </summary>
        public virtual System.String DisplayName
        {
			get
			{
				// DisplayName and EntryName use the same stored value, but EntryName returns only
				// its file-name part.
				return _entryInfo.EntryName;
			}

            set
            {
                _entryInfo.EntryName = value;
            }
		}
        
        /// <summary>
        /// Gets or sets the target stream's last modified date.
        /// </summary>
        public virtual System.DateTime FileDate
        {
			get
			{
				return _entryInfo.ContentDate;
			}

			set
			{
				_entryInfo.ContentDate = value;
			}
        }

        /// <summary>
        /// Gets or sets the target stream's file size.
        /// </summary>
        public virtual long FileSize
        {
            get
			{
				return _fileSize;
			}

			set
			{
				_fileSize = value;
			}
        }

        /// <summary>
        /// Retrieve the details of the error that occurred during export to target application.
        /// </summary>
        public Exception Exception
        {
			get
			{
				return _exception;
			}

			set
			{
				_exception = value;
			}
		}

		public sealed override bool Equals(Object obj)
		{
			// Equality is reference identity; the type check only lets objects of different types
			// return false early.
			if (obj == null || GetType() != obj.GetType())
				return false;

			return Object.ReferenceEquals(this, obj);
		}

		public sealed override int GetHashCode()
		{
			// The hash reads only _name, which is set once at construction, so it stays stable
			// while the stream is held in a hashed collection.
			return _name.GetHashCode();
		}

		/// <summary>
		/// Perform the import operation on this TargetStream.
		/// </summary>
		/// <param name="parameters">NameValueCollection containing the configuration parameters</param>
		/// <returns>EicDataModelRoot object containing the data elements constructed from the files</returns>
		public EicDataModelRoot Import(NameValueCollection parameters)
		{
			// Read first, in this method's own frame, so the guidance restriction check is made
			// against the assembly that called Import.
			System.Reflection.Assembly callingAssembly = System.Reflection.Assembly.GetCallingAssembly();

			EicDataModelRoot dataModel = null;

			// If the application implements neither import interface, no import runs and null is
			// returned.
			if(_targetApplication is IImportConfiguration)
			{
				IImportConfiguration importConfig = (IImportConfiguration)_targetApplication;

				if (parameters != null)
				{
					// Caller parameters are applied before the restriction flag is added, so the
					// flag is added on top of them rather than replaced by them.
					_targetApplication.SetParameters(parameters);
				}
				if(Restrictions.CheckGuidanceRestrictions(callingAssembly) == true)
				{
					NameValueCollection app_param = _targetApplication.GetCurrentParameters();

					// An empty current set falls back to GetParameters, so the flag is added to a
					// populated collection either way.
					if (app_param.Count > 0)
					{
						// NameValueCollection.Add appends, so repeated imports can give
						// RestrictGuidance more than one "True" value.
						app_param.Add("RestrictGuidance", "True");
						_targetApplication.SetParameters(app_param);
					}
					else
					{
						app_param = _targetApplication.GetParameters();
						app_param.Add("RestrictGuidance", "True");
						_targetApplication.SetParameters(app_param);
					}
				}

                dataModel = importConfig.ImportEntities(this);
				// CompleteOperation runs only after ImportEntities returns; if the import throws,
				// it is not called.
				importConfig.CompleteOperation();
			}
			else if (_targetApplication is IBidirectionalConfiguration)
			{
				IBidirectionalConfiguration impExpConfig = (IBidirectionalConfiguration)_targetApplication;

				if (parameters != null)
				{
					_targetApplication.SetParameters(parameters);
				}
				if(Restrictions.CheckGuidanceRestrictions(callingAssembly) == true)
				{
					NameValueCollection app_param = _targetApplication.GetCurrentParameters();

					if (app_param.Count > 0)
					{
						app_param.Add("RestrictGuidance", "True");
						_targetApplication.SetParameters(app_param);
					}
					else
					{
						app_param = _targetApplication.GetParameters();
						app_param.Add("RestrictGuidance", "True");
						_targetApplication.SetParameters(app_param);
					}
				}

                dataModel = impExpConfig.ImportEntities(this);
				impExpConfig.CompleteOperation();
			}

			return dataModel;
		}
        
        /// <summary>
        /// Deletes this representation stream from disk.
        /// </summary>
        public void RemoveFromDisk()
        {
            EntryContents.RemoveFromDisk();
        }
        
        /// <summary>
        /// Determines whether this entry is equivalent to the one passed in.
        /// </summary>
        /// <param name="entry">The entry to compare to.</param>
        /// <returns>True if this entry is equivalent.</returns>
        public bool Equivalent(IArchiveEntry entry)
        {
            // A matching non-empty EntryId settles equivalence; an empty EntryId falls through to
            // the name and date checks.
            if(EntryId != Guid.Empty)
            {
                if(EntryId.Equals(entry.EntryId))
                {
                    return true;
                }
            }
            
            if(EntryType == entry.EntryType)
            {
                if(EntryName == entry.EntryName && ContentDate == entry.ContentDate)
                {
                    return true;
                }
                
                // Name here is the identifying name, compared case-sensitively with the other
                // entry's full file name.
                if(CRC == entry.CRC && String.Compare(Name, entry.EntryContents.FullFileName) == 0)
                {
                    return true;
                }
            }
            
            return false;
        }

        public int CompareTo(object obj)
        {
            // Any object that is not a TargetStream, including null, sorts after this one.
            if(!(obj is TargetStream))
            {
                return -1;
            }

            TargetStream stream = obj as TargetStream;

            // Ordering uses the display name, so streams with equal display names compare as equal
            // even though Equals never treats distinct instances as equal.
            return DisplayName.CompareTo(stream.DisplayName);
        }
    }
}
