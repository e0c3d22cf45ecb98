using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Class determines what version of the RCD schema, unit management and representation management
    /// are used by this provider.
	/// </summary>
	public class FileSchemaVersion : ICustomSerializable, IValidate
	{
		/// <summary>
		/// Non production code
		/// </summary>
		public int NonProductionCode
        {
            get{ return _nonProductionCode; }
            set{ _nonProductionCode = value; }
        }
        private int _nonProductionCode;

		/// <summary>
		/// File Content Schema Version
		/// </summary>
		public FileSchemaContentVersion FileSchemaContentVersion
        {
            get{ return _fileSchemaContentVersion; }
            set
            {
                ParamUtils.AuditObjectNull("FileSchemaContentVersion", value);
                _fileSchemaContentVersion = value;
            }
        }
        private FileSchemaContentVersion _fileSchemaContentVersion;

		/// <summary>
		/// Unit Of Measure Schema Version
		/// </summary>
		public UnitOfMeasureMinimumVersion UnitOfMeasureMinimumVersion
        {
            get{ return _unitOfMeasureMinimumVersion; }
            set
            {
                ParamUtils.AuditObjectNull("UnitOfMeasureVersion", value);
                _unitOfMeasureMinimumVersion = value;
            }
        }
        private UnitOfMeasureMinimumVersion _unitOfMeasureMinimumVersion;

		/// <summary>
		/// Representation System Schema Version
		/// </summary>
		public RepresentationSystemVersion RepresentationSystemVersion
        {
            get{ return _representationSystemVersion; }
            set
            {
                ParamUtils.AuditObjectNull("RepresentationSystemVersion", value);
                _representationSystemVersion = value;
            }
        }
        private RepresentationSystemVersion _representationSystemVersion;


        /// <summary>
        /// Namespace property of the source application.
        /// Returns string.empty if has not been set.
        /// </summary>
        public string NameSpace
		{
			get{ return _nameSpace; }
			set{ _nameSpace = value; }
		}
        private string _nameSpace = string.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		public FileSchemaVersion()
		{
			// Unit and representation versions default to whatever the running unit and
			// representation managers report. A freshly made object therefore claims the local
			// system versions, not those of any file.
			this.UnitOfMeasureMinimumVersion = DefaultUnitOfMeasureVersion();
			this.RepresentationSystemVersion = DefaultRepresentationVersion();
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public FileSchemaVersion( FileSchemaContentVersion fileSchemaContentVersion )
		{
			this.FileSchemaContentVersion = fileSchemaContentVersion;
			this.UnitOfMeasureMinimumVersion = DefaultUnitOfMeasureVersion();
			this.RepresentationSystemVersion = DefaultRepresentationVersion();
		}


        /// <summary>
        /// Constructor
        /// </summary>
        public FileSchemaVersion( FileSchemaContentVersion fileSchemaContentVersion,
                                 UnitOfMeasureMinimumVersion unitOfMeasureMinimumVersion,
                                 RepresentationSystemVersion representationSystemVersion )
        {
			this.FileSchemaContentVersion    = fileSchemaContentVersion;
			this.UnitOfMeasureMinimumVersion         = unitOfMeasureMinimumVersion;
			this.RepresentationSystemVersion = representationSystemVersion;
		}
        
        /// <summary>
        /// Get the current Unit System Version
        /// </summary>
        /// <returns>Unit System Minimum Version</returns>
		private static UnitOfMeasureMinimumVersion DefaultUnitOfMeasureVersion()
		{
			UnitOfMeasureMinimumVersion version = new UnitOfMeasureMinimumVersion();
			// The managers report their versions as strings, which are parsed with the invariant
			// culture so that the result does not depend on the machine locale. For example, a
			// major of "3" becomes 3. A non-numeric string throws FormatException.
			version.Major = Convert.ToInt32(UnitSystemManager.Instance.ContentVersionMajor, CultureInfo.InvariantCulture.NumberFormat);
			version.Minor = Convert.ToInt32(UnitSystemManager.Instance.ContentVersionMinor, CultureInfo.InvariantCulture.NumberFormat);
			return version;
		}

        /// <summary>
        /// Get the current Representation System Version
        /// </summary>
        /// <returns>Representation System Version</returns>
		private static RepresentationSystemVersion DefaultRepresentationVersion()
		{
			RepresentationSystemVersion version = new RepresentationSystemVersion();
			version.Major = Convert.ToInt32(RepresentationManager.Instance.ContentVersionMajor, CultureInfo.InvariantCulture.NumberFormat);
			version.Minor = Convert.ToInt32(RepresentationManager.Instance.ContentVersionMinor, CultureInfo.InvariantCulture.NumberFormat);
			return version;
		}

        /// <summary>
        /// Writes the state of an object to an XmlWriter, using the provided namespace version.
        /// </summary>
        /// <param name="xmlWriter">writer to write the serialized XML to</param>
        /// <param name="versionInfo">the version namespace information to serialize</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// Attributes must be written before any child element, so nonProductionCode goes out
			// first and the three version nodes follow.
			xmlWriter.WriteStartElement(  "FileSchemaVersion",  _nameSpace );
			RcdSerialize.WriteAttribute(  xmlWriter, 
						 "nonProductionCode",  
						 NonProductionCode.ToString( CultureInfo.InvariantCulture ) );

			// All three version fields must be non-null here. A FileSchemaVersion built with the
			// parameterless constructor has no content version and throws on this line until one
			// is set.
			_fileSchemaContentVersion.Serialize( xmlWriter, versionInfo);
			_unitOfMeasureMinimumVersion.Serialize(      xmlWriter, versionInfo);
			_representationSystemVersion.Serialize(      xmlWriter, versionInfo);

			// Close node
			xmlWriter.WriteEndElement();
		}


        /// <summary>
        /// Reads the serialized data to restore the object's state, using the
        /// specified version, and the navigator passed in.
        /// </summary>
        /// <param name="xpathNavigator">the serialized XML stream to read the object's state from</param>
        /// <param name="versionInfo">the version namespace information of the xml passed in</param>
		public void DeSerialize( XPathNavigator xpathNavigator, VersionInfo versionInfo )
		{
			// The nonProductionCode attribute is required: a missing attribute comes back as null
			// from GetAttribute and XmlConvert.ToInt32 throws, so the child nodes are never read.
			_nonProductionCode = XmlConvert.ToInt32( xpathNavigator.GetAttribute( "nonProductionCode", "" ) );

			// The navigator is positioned on the FileSchemaVersion element on entry. It moves down
			// to the children here and back up at the end, so the caller's position is kept only
			// when at least one child exists.
			if ( xpathNavigator.MoveToFirstChild() )
			{
				do
				{
					// Children are matched by local name only, so any namespace version is
					// accepted. Unknown child elements are skipped, and when a name repeats, the
					// last one read wins.
					switch ( xpathNavigator.LocalName )
					{
						case "FileSchemaContentVersion":
                            // Each child is read into a fresh object and assigned to the field
                            // directly, bypassing the property setters and their null audits.
                            FileSchemaContentVersion contentVersion = new FileSchemaContentVersion();
                            contentVersion.DeSerialize( xpathNavigator, versionInfo );
							_fileSchemaContentVersion = contentVersion;
							break;

						case "UnitOfMeasureVersion":
							UnitOfMeasureMinimumVersion  minimumVersion = new UnitOfMeasureMinimumVersion();
							minimumVersion.DeSerialize(xpathNavigator, versionInfo);
							_unitOfMeasureMinimumVersion = minimumVersion;
							break;

						case "RepresentationSystemVersion":
                            RepresentationSystemVersion  systemVersion = new RepresentationSystemVersion();
							systemVersion.DeSerialize(xpathNavigator, versionInfo);
							_representationSystemVersion = systemVersion;
							break;
					}
				}
				while ( xpathNavigator.MoveToNext() );

				// These checks run only when the element has children. An empty FileSchemaVersion
				// element leaves the fields as they were, with no error. A default-constructed
				// object already holds unit and representation versions, but its content version
				// stays null.
				if ( _fileSchemaContentVersion == null )
				{
					ExceptionManager.Throw(new ApplicationException( Strings.MissingFileSchemaContentVersion ));
				}

				if ( _unitOfMeasureMinimumVersion == null )
				{
					ExceptionManager.Throw(new ApplicationException( Strings.MissingUnitOfMeasureVersion ));
				}

				if ( _representationSystemVersion == null )
				{
					ExceptionManager.Throw(new ApplicationException( Strings.MissingRepresentationSystemVersion ));
				}

				// Returns the navigator to the FileSchemaVersion element so the caller can go on
				// to its siblings.
				xpathNavigator.MoveToParent(); 
			}
		}

        /// <summary>
        /// Validate the object, accumulating results in an ArrayList.
        /// </summary>
        /// <returns>ArrayList filled with validation messages</returns>
		public ArrayList Validate()
        {
            ArrayList   list = new ArrayList();

            string      source = GetType().Name;
            string      location = GetType().AssemblyQualifiedName;

            // Validation collects an error per missing node instead of throwing, so a caller can
            // show every problem at once. Nested validation messages are appended to the same
            // list.
            if ( Object.Equals( FileSchemaContentVersion, null ) )
			{
                //	FileSchemaContentVersion node is required.
				list.Add( new ValidationMessage( Severity.Error, source, location, Strings.FileSchemaContentVersionRequired ) );
			}
			else
			{
				FileSchemaContentVersion.Validate( list );
			}

			if ( Object.Equals( UnitOfMeasureMinimumVersion, null ) )
			{
                //	UnitOfMeasureVersion node is required.
				list.Add( new ValidationMessage( Severity.Error, source, location, Strings.UnitOfMeasureVersionRequired ) );
			}
			else
			{
				UnitOfMeasureMinimumVersion.Validate( list );
			}

			if ( Object.Equals( RepresentationSystemVersion, null ) )
			{
                //	RepresentationSystemVersion node is required.
				list.Add( new ValidationMessage( Severity.Error, source, location, Strings.RepresentationSystemVersionRequired ) );
			}
			else
			{
				RepresentationSystemVersion.Validate( list );
			}

            return list;
        }

        /// <summary>
        /// Validate, accumulating validation messages in the validation messages list passed in.
        /// </summary>
        /// <param name="validationMessages">array list of validation messages</param>
        public void Validate( ArrayList validationMessages )
        {
            // Adds to the caller's list rather than replacing it, so several objects can report
            // into one list.
            validationMessages.AddRange( Validate() );
        }
	}

    /// <summary>
    /// Defines the version and identity of the application that created the data.
    /// </summary>
    public class SourceApplication : VersionInfo, ICustomSerializable, IValidate
	{
        /// <summary>
        /// Build property of the source application.
        /// Returns -1  if has not been set.
        /// </summary>
        public int Build
		{
			get{ return _build; }
			set{ _build = value; }
		}
        /// <summary>
        /// The value -1 marks "not set", and Validate reports it as missing. A real build number of
        /// -1 cannot be told apart from an unset one.
        /// </summary>
        private int _build = -1;

        /// <summary>
        /// Revision property of the source application.
        /// Returns -1  if has not been set.
        /// </summary>
        public int Revision
		{
			get{ return _revision; }
			set{ _revision = value; }
		}
        private int _revision = -1;

        /// <summary>
        /// ApplicationName of the source application.
        /// Returns string.empty if has not been set.
        /// </summary>
        public string ApplicationName
		{
			get{ return _applicationName; }
			set{ _applicationName = value; }
		}
        private string _applicationName = string.Empty;

        /// <summary>
        /// Application Guid of the source application.
        /// Returns Guid.Empty if has not been set.
        /// </summary>
        public Guid ApplicationGuid
		{
			get{ return _applicationGuid; }
			set{ _applicationGuid = value; }
		}
        private Guid _applicationGuid = Guid.Empty;

        /// <summary>
        /// Application Node of the source application.
        /// Returns Guid.Empty if has not been set.
        /// </summary>
        public Guid ApplicationNode
		{
			get{ return _applicationNode; }
			set{ _applicationNode = value; }
		}
        private Guid _applicationNode = Guid.Empty;

        /// <summary>
        /// Session property of the source application.
        /// Returns Guid.Empty if has not been set.
        /// </summary>
        public Guid Session
		{
			get{ return _session; }
			set{ _session = value; }
		}
        private Guid _session = Guid.Empty;

        /// <summary>
        /// Namespace property of the source application.
        /// Returns string.empty if has not been set.
        /// </summary>
        public string NameSpace
		{
			get{ return _nameSpace; }
			set{ _nameSpace = value; }
		}
        private string _nameSpace = string.Empty;

		/// <summary>
		/// Constructor creates empty application data object.
		/// </summary>
		public SourceApplication()
		{
		}

		/// <summary>
		/// Constructor creates application data object.
		/// </summary>
		public SourceApplication( int major,
			                        int minor)
			: base( major, minor)
		{
		}

		/// <summary>
		/// Constructor creates application data object.
		/// </summary>
		public SourceApplication( int major,
			                        int minor,
			                        int build,
			                        int revision,
			                        string applicationName,
			                        Guid applicationGuid,
			                        Guid applicationNode,
			                        Guid session)
			: base( major, minor)
		{
			Build           = build;
			Revision        = revision;
			ApplicationName = applicationName;
			ApplicationGuid = applicationGuid;
			ApplicationNode = applicationNode;
			Session         = session;
		}

        /// <summary>
        /// Writes the state of an object to the provided xmlWriter, using the provided VersionInfo 
        /// as to the namespace version to write for it.
        /// </summary>
        /// <param name="xmlWriter">XmlWriter to write the xml to</param>
        /// <param name="versionInfo">Version information defining which RCD schema version to use - determines namespace</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// The base class writes its own attributes before the ones below, and it must do so
			// before any child content is written. Its attributes therefore land on the SourceApp
			// element.
			xmlWriter.WriteStartElement(  "SourceApp",  _nameSpace );
			base.Serialize( xmlWriter, versionInfo );

            RcdSerialize.WriteAttribute( xmlWriter, 
                                         "build",  
                                         _build.ToString( CultureInfo.InvariantCulture ) );

            RcdSerialize.WriteAttribute( xmlWriter, 
                                         "revision",  
                                         _revision.ToString( CultureInfo.InvariantCulture ) );

            RcdSerialize.WriteAttribute( xmlWriter, 
                                         "nameSourceApp",  
                                         _applicationName );

            RcdSerialize.WriteAttribute( xmlWriter, 
                                         "uuidSourceApp",  
                                         _applicationGuid.ToString( "B" ) );

            RcdSerialize.WriteAttribute( xmlWriter, 
                                         "uuidSourceAppNode",  
                                         _applicationNode.ToString( "B" ) );

            RcdSerialize.WriteAttribute( xmlWriter, 
                                         "uuidSession",  
                                         _session.ToString( "B" ) );

			xmlWriter.WriteEndElement();
		}


        /// <summary>
        /// Reads the serialized data from the navigator node to restore the object's state, 
        /// using the specified version information.
        /// </summary>
        /// <param name="xpathNavigator">the serialized XML stream to read the object's state from</param>
        /// <param name="versionInfo">the version namespace information of the xml passed in</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// The base state is read first, while the navigator is still on the SourceApp element,
			// so that both levels read attributes from the same node.
			base.DeSerialize( xpathNavigator, versionInfo);

			// Every attribute is required. A missing build or revision passes null to XmlConvert
			// and throws, and a missing GUID attribute also throws. A missing name yields an empty
			// string, which Validate then reports.
			_build              = XmlConvert.ToInt32( xpathNavigator.GetAttribute( "build", "" ) );
			_revision           = XmlConvert.ToInt32( xpathNavigator.GetAttribute( "revision", "" ) );
			_applicationName    = xpathNavigator.GetAttribute( "nameSourceApp", "" );
			// These values are parsed with XmlConvert.ToGuid, which takes them as written by
			// Serialize with the "B" format.
			_applicationGuid    = XmlConvert.ToGuid( xpathNavigator.GetAttribute( "uuidSourceApp", "" ) );
			_applicationNode    = XmlConvert.ToGuid( xpathNavigator.GetAttribute( "uuidSourceAppNode", "" ) );
			_session            = XmlConvert.ToGuid( xpathNavigator.GetAttribute( "uuidSession", "" ) );
		}

		/// <summary>
		/// Returns the version and name of the source application as text.
		/// </summary>
		public override string ToString()
		{
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            // The result has the form "major, minor, build, revision, name". For example, 2, 1, 5,
            // 0 and "Mapper" give "2, 1, 5, 0, Mapper". Unset fields show as -1.
            buffer.AppendFormat( "{0}, {1}, {2}, {3}, {4}",
                                 Major.ToString( CultureInfo.InvariantCulture ),
                                 Minor.ToString( CultureInfo.InvariantCulture ),
                                 Build.ToString( CultureInfo.InvariantCulture ),
                                 Revision.ToString( CultureInfo.InvariantCulture ),
                                 ApplicationName );
			return buffer.ToString();
		}

		/// <summary>
		/// Validate as array list
		/// </summary>
		public new ArrayList Validate()
		{
			ArrayList al = new ArrayList();

            string source = GetType().Name;
            string location = GetType().AssemblyQualifiedName;

			// The base messages come first in the list, and the checks for this class follow.
			base.Validate( al );

			if ( Object.Equals( Build, -1 ) )
			{
				//	Build property is required.
				al.Add( new ValidationMessage( Severity.Error, source, location, Strings.buildPropertyRequired ) );
			}

			if ( Object.Equals( Revision, -1 ) )
			{
				//	Revision property is required.
				al.Add( new ValidationMessage( Severity.Error, source, location, Strings.revisionPropertyRequired ) );
			}

            // The comparison ignores case, but against an empty string that makes no difference.
            // Only an empty name fails. A null name does not compare equal to the empty string, so
            // it passes this check.
            if ( String.Compare( ApplicationName, string.Empty, true, CultureInfo.InvariantCulture ) == 0 )
			{
				//	Each SourceApp node must have a valid ApplicationName.
				al.Add( new ValidationMessage( Severity.Error, source, location, Strings.applicationNameRequired ) );
			}

			// Guid.Empty is the "not set" marker for all three GUIDs, so an all-zero GUID read
			// from a file is reported as missing.
			if ( Object.Equals( ApplicationGuid, Guid.Empty ) )
			{
				//	Each SourceApp node must have a valid ApplicationGUID.
				al.Add( new ValidationMessage( Severity.Error, source, location, Strings.applicationGUIDRequired ) );
			}

			if ( Object.Equals( ApplicationNode, Guid.Empty ) )
			{
				//	Each SourceApp node must have a valid ApplicationNode.
				al.Add( new ValidationMessage( Severity.Error, source, location, Strings.applicationNodeRequired ) );
			}

			if ( Object.Equals( Session, Guid.Empty ) )
			{
				//	Session is required.
				al.Add( new ValidationMessage( Severity.Error, source, location, Strings.sessionRequired ) );
			}

			return al;
		}


        /// <summary>
        /// Validate, accumulating validation messages in the validation messages list passed in.
        /// </summary>
        /// <param name="validationMessages">array list of validation messages</param>
		public new void Validate( ArrayList validationMessages )
		{
			// Goes through the new Validate of this class, so both the base checks and the
			// source-application checks are added.
			validationMessages.AddRange( Validate() );
		}
	}
}
