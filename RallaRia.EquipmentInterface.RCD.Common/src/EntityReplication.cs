using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	#region EntityReplication
	/// <summary>
	/// The planning status and version runtimes to work from are
	/// typically large.  We need to make it easier to replicate
	/// this data as needed.  In a replication scenario a Erid is used
	/// to ensure the referenced entity is maintained as equivalent
	/// in planning status and version runtimes for the same representation.  
	/// In an interactive session a Erid is used to reference 
	/// a particular planning status and version runtimes in a total
	/// field feature.  An Erid will never change.
	/// </summary>
	public class EntityReplication : MarshalByRefObject, ICustomSerializable, IValidate
	{
		//===============================================================
		#region Data Elements
		//===============================================================
		/// <summary>
		/// Erid is a unique identifier for a LsgsPlanningStatus.
		/// </summary>
		private	Guid		_erid = Guid.Empty;

		/// <summary>
		/// LastModified is a date time stamp referring to when the
		/// planning status was last modified.
		/// </summary>
		private	DateTime	_lastModified = new DateTime(1,1,1);

		/// <summary>
		/// SourceNode is the source of the data and defines who
		/// (vendor) maintains this planning status.
		/// </summary>
		private	Guid		_sourceNode = Guid.Empty;

		#endregion

		//===============================================================
		#region Constructors
		//===============================================================
		/// <summary>
		/// Default Constructor
		/// </summary>
	    public EntityReplication()
	    {
		    // Build a GUID for the NEW Entity
		    this._erid = Guid.NewGuid();

		    // Erid, LastModified, and SourceNode are required, so default it until set...
		    this._lastModified = DateTime.UtcNow;
	    }

		/// <summary>
		/// Constructor that generates an Erid.  This info will need to be filled in later.
		/// </summary>
		/// <param name="lastModified">The date/time the entity was last modified</param>
		/// <param name="sourceNode">The source node of the entity</param>
	    public EntityReplication(DateTime lastModified, Guid sourceNode)
		{
			// This goes to the field directly and skips the audit, since NewGuid never yields
			// Guid.Empty.
			this._erid = Guid.NewGuid();
			this.LastModified = lastModified;
			// This goes through the setter, which is documented to throw ArgumentException for
			// Guid.Empty, so this constructor rejects an empty source node.
			this.SourceNode = sourceNode;
		}

		/// <summary>
		/// General Constructor
		/// </summary>
		/// <param name="erid">New GUID.</param>
		/// <param name="lastModified">Date/Time Entity last modified.</param>
		/// <param name="sourceNode">The source node of the entity.</param> 
		public EntityReplication(Guid erid, DateTime lastModified, Guid sourceNode)
		{
			// This goes through the property, so an empty Erid is rejected here just as an empty
			// sourceNode is below.
			this.Erid = erid;
			this.LastModified = lastModified;
			this.SourceNode = sourceNode;
		}

		#endregion

		//===============================================================
		#region	Properties
		//===============================================================
		/// <summary>
		/// Get/Set the unique ID for the entity.
		/// </summary>
		/// <exception cref="ArgumentException">Erid cannot be empty.</exception>
		public	Guid Erid
		{
			get {return this._erid;}
			set
			{
				// Erid must never be empty.
				ParamUtils.AuditGuidEmpty("Erid", value);

				// The value is assigned only after the audit passes, so a rejected value leaves
				// the previous Erid in place.
				this._erid = value;
			}
		}
		/// <summary>
		/// Get/Set the last modified timestamp.
		/// <param><b>Note:</b> All datetimes are assumed to be globally unique using the following natural order:
		/// YYYY-MM-DDThh:mm:sss.</param>
		/// </summary>
		public	DateTime LastModified
		{
			// The value is stored as UTC and read back in the machine's zone. For example, 08:00
			// UTC stored on a machine at UTC+2 comes back as 10:00 with Kind Local.
			get {return this._lastModified.ToLocalTime();}
			// ToUniversalTime treats Kind Unspecified as local and leaves Kind Utc unchanged. So a
			// UTC time not marked as Utc gets shifted by the local offset.
			set {this._lastModified = value.ToUniversalTime();}
		}
		/// <summary>
		/// Get/Set the last modified timestamp in UTC.
		/// </summary>
		public	DateTime LastModifiedUtc
		{
			get {return this._lastModified;}
			// The value is stored with no conversion and no Kind check, so the caller must pass
			// UTC. This getter and Validate read the field as stored.
			set {this._lastModified = value;}
		}
		/// <summary>
		/// Get/Set the source of the data
		/// </summary>
		/// <exception cref="ArgumentException">SourceNode cannot be empty.</exception>
		public	Guid SourceNode
		{
			get {return this._sourceNode;}
			set
			{
				// Source Node must never be empty.
				ParamUtils.AuditGuidEmpty("SourceNode", value);

				// The value is assigned only after the audit passes, so a rejected value leaves
				// the previous SourceNode in place.
				this._sourceNode = value;
			}
		}

		#endregion

		//===============================================================
		#region Comparison Operators
		//===============================================================
		/// <summary>
		/// Equality operator to compare two EntityReplications.
		/// </summary>
		/// <param name="a">EntityReplication to compare.</param>
		/// <param name="b">EntityReplication to compare with.</param>
		/// <returns>Resulting boolean.</returns>
		public static bool operator ==(EntityReplication a, EntityReplication b)
		{
			// If both are null, or both are the same instance, return true.
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
			{
				// The casts to object in the test above keep this operator from calling itself.
				return false;
			}

			// Return true if the eids match:
			return a.Equals(b);
		}

		/// <summary>
		/// Inequality operator to compare two EntityReplications.
		/// </summary>
		/// <param name="a">EntityReplication to compare.</param>
		/// <param name="b">EntityReplication to compare with.</param>
		/// <returns>Resulting boolean.</returns>
		public static bool operator !=(EntityReplication a, EntityReplication b)
		{
			return !(a == b);
		}
		#endregion

		//===============================================================
		#region Comparison Methods
		//===============================================================
		/// <summary>
		/// Equals - compares this Erid with another object.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <returns>Returns a boolean.</returns>
		public override bool Equals(object obj)
		{
			// If they are the same instance, return true.
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (object.ReferenceEquals(obj, null) || !(obj is EntityReplication))
			{
				return false;
			}	

			// They are both valid EntityReplications, so typecast
			EntityReplication target = obj as EntityReplication;
			if (!object.Equals(Erid, null) && !object.Equals(target.Erid, null))
			{
				// Equality rests on Erid alone. Two records with the same Erid but different
				// LastModified or SourceNode compare equal.
				return this.Erid.Equals(target.Erid);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Implement our own method
		/// </summary>
		/// <returns>Returns an int.</returns>
		public override int GetHashCode()
		{
		    if (!object.Equals(Erid, null))
		    {
			    // The hash comes only from Erid, matching Equals. Changing Erid while the object
			    // sits in a hashed collection leaves it unfindable there.
			    return this.Erid.GetHashCode();
		    }
		    else
		    {
			    // Let the framework handle the fault as default.
			    return base.GetHashCode();
		    }
		}

		#endregion

		//===============================================================
		#region RCD Serialization
		//===============================================================
		/// <summary>
		/// Serialize the EntityReplication.
		/// </summary>
		/// <param name="xmlWriter">XmlWriter instance.</param>
		/// <param name="versionInfo">The current version of the market place exchange.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// ERID is REQUIRED
			RcdSerialize.WriteAttribute(xmlWriter, "erid", this._erid.ToString("B"));

			// LastModified (need to force Utc dump - no local date time allowed)
			RcdSerialize.WriteDateTimeAttribute(xmlWriter, "lastModified", this.LastModified);

			// SourceNode is REQUIRED
			RcdSerialize.WriteAttribute(xmlWriter, "sourceNode", this._sourceNode.ToString("B"));
		}

		/// <summary>
		/// De-Serialize the EntityReplication
		/// </summary>
		/// <param name="xpathNavigator">XPathNavigator instance.</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Grab Erid as it is REQUIRED (set via Guid ERID to avoid thrown exception)
			this.Erid = XmlConvert.ToGuid(xpathNavigator.GetAttribute("erid", String.Empty));

			// Grab dateTime as local the attribute MUST be present.
			this.LastModified = XmlConvert.ToDateTime(xpathNavigator.GetAttribute("lastModified", String.Empty), XmlDateTimeSerializationMode.Local);

			// Grab sourceNode as it is REQUIRED
			this.SourceNode = XmlConvert.ToGuid(xpathNavigator.GetAttribute("sourceNode", String.Empty));
		}

		#endregion

		//===============================================================
		#region IValidate
		//===============================================================
		/// <summary>
		/// Implementing the Validate method from the IValidate interface. 
		/// </summary>
		/// <returns>ArrayList.</returns>
		public ArrayList Validate()
		{
			// Every failed check adds its own message rather than stopping at the first. An empty
			// list means the object passed.
			ArrayList messages = new ArrayList();

			// Cache the object type and full type name for error messages
			string objectName = this.GetType().Name;
			string assemblyQualifiedName = this.GetType().AssemblyQualifiedName;

			// DateTime equality compares ticks and ignores Kind. So this matches
			// DateTime.MinValue, the field's initial value, however the value is marked.
			if (Object.Equals(LastModifiedUtc, new DateTime(1,1,1)))
			{
				messages.Add(new ValidationMessage(Severity.Critical, 
					objectName, assemblyQualifiedName, Strings.lastModifiedProperty));
			}

			// The default constructor never assigns SourceNode, so an object built with it reports
			// this until SourceNode is set.
			if (Object.Equals(SourceNode, Guid.Empty))
			{
				messages.Add(new ValidationMessage(Severity.Critical, 
					objectName, assemblyQualifiedName, Strings.sourceNodeProperty));
			}

			if (Object.Equals(Erid, Guid.Empty))
			{
				messages.Add(new ValidationMessage(Severity.Critical, 
					objectName, assemblyQualifiedName, Strings.eridProperty));
			}

			return	messages;
		}

		/// <summary>
		/// Implementing the Validate method from the IValidate interface.
		/// </summary>
		/// <param name="validationMessages">ArrayList of messages (by reference).</param>
		public void Validate(ArrayList validationMessages)
		{
			// This appends to the caller's list without clearing it, and a null list throws.
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
	#endregion

	#region DefinedEntity
	/// <summary>
	/// This DefinedEntity base class links the basic entity identity portion of our entities.  
	/// Good and symmetrical properties for this object are:
	/// Associative, Commutative, Distributive, Idempotent, Reflexive, and Transitive.  
	/// This class guarantees that in a bi-directional exchange using natural order
	/// (datetime.ToString("B")) last write wins when it comes to LastModified.  
	/// For simplicity and consistency in sorting there is one known rule:  
	/// All date times are returned as UTC (‘Z’).  
	/// </summary>
	/// <remarks>
	/// All non RCD managed entities that store RCD data should store the Erid, sourceNode
	/// and lastModified for ALL entities so query and merge activities will be more efficient.
	/// Merging entities becomes reasonable as Erid, sourceNode and lastModified are the only
	/// items which need to be compared.
	/// </remarks>
	public class DefinedEntity : MarshalByRefObject, ICustomSerializable, IValidate
	{

		//===============================================================
		#region Data Elements
		//===============================================================
		/// <summary>
		/// ID is an 32-bit integral number and uniquely characterizes the DefinedOperator.
		/// ID can be 0; therefore, it is initialized to -1 to indicate it has not been set.
		/// </summary>
		private	int			_id = -1;

		/// <summary>
		/// DateTime is a date time stamp referring to when the
		/// land management operation was last modified. 
		/// DateTime should always be kept in UTC.
		/// </summary>
		private	DateTime	_lastModified;

		/// <summary>
		/// SourceNode is the source of the data and defines who
		/// maintains this Defined Entity.
		/// Note: SourceNode is defined as System.Guid.Empty so it can never be null.
		/// </summary>
		private	Guid		_sourceNode = Guid.Empty;
		#endregion

		//===============================================================
		#region Constructors
		//===============================================================
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DefinedEntity() { }

		/// <summary>
		/// Partial Constructor - assigns its id
		/// </summary>
		/// <param name="id">New ID.</param>
		public DefinedEntity(int id)
		{
			// This constructor and the default one leave lastModified at default(DateTime) and
			// SourceNode at Guid.Empty. Validate reports both until they are set.
			this.Id = id;
		}

		/// <summary>
		/// General constructor
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="lastModified">Date/Time Entity last modified.</param>
		/// <param name="sourceNode">The source node of the entity.</param>
		public DefinedEntity(int id, DateTime lastModified, Guid sourceNode)
		{
			this.Id = id;
			this.LastModified = lastModified;
			this.SourceNode = sourceNode;
		}

		#endregion

		//===============================================================
		#region	Properties
		//===============================================================
		/// <summary>
		/// Get/Set the unique ID for the entity.
		/// </summary>
		public	int Id
		{
			get {return this._id;}
			// There is no range check, so any int is kept. That includes -1, which Validate treats
			// as unset, and 0, which is a valid Id.
			set {this._id = value;}
		}
        /// <summary>
        /// Gets the last modified date of the data entity in the local time.
        /// </summary>
		public	DateTime LastModified
		{
			get {return this._lastModified.ToLocalTime();}
			// Kind Unspecified is taken as local before conversion, and Kind Utc is stored
			// unchanged. The getter always hands back local time.
			set {this._lastModified = value.ToUniversalTime();}
		}
        /// <summary>
        /// Gets the last modified date of the data entity in the UTC time.
        /// </summary>
		public	DateTime LastModifiedUtc
		{
			get {return this._lastModified;}
			// The value is stored with no conversion and no Kind check, so the caller must pass
			// UTC. This getter and Validate read the field as stored.
			set {this._lastModified = value;}
		}
		/// <summary>
		/// Get/Set the source of the data
		/// </summary>
		/// <exception cref="ArgumentException">SourceNode cannot be empty.</exception>
		public	Guid SourceNode
		{
			get {return this._sourceNode;}
			set
			{
				// Source Node must never be empty.
				ParamUtils.AuditGuidEmpty("SourceNode", value);

				this._sourceNode = value;
			}
		}

		#endregion

		//===============================================================
		#region Comparison Operators
		//===============================================================
		/// <summary>
		/// Equality operator to compare two Defined Entities.
		/// </summary>
		/// <param name="a">DefinedEntity to compare.</param>
		/// <param name="b">DefinedEntity to compare with.</param>
		/// <returns>Resulting boolean.</returns>
		public static bool operator ==(DefinedEntity a, DefinedEntity b)
		{
			// If both are null, or both are the same instance, return true.
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
			{
				// The casts to object in the test above keep this operator from calling itself.
				return false;
			}

			// Return true if the eids match:
			return a.Equals(b);
		}

		/// <summary>
		/// Inequality operator to compare two Defined Entities.
		/// </summary>
		/// <param name="a">DefinedEntity to compare.</param>
		/// <param name="b">DefinedEntity to compare with.</param>
		/// <returns>Resulting boolean.</returns>
		public static bool operator !=(DefinedEntity a, DefinedEntity b)
		{
			return !(a == b);
		}
		#endregion

		//===============================================================
		#region Comparison Methods
		//===============================================================
		/// <summary>
		/// Equals - compares this ID with another object.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <returns>Returns a boolean.</returns>
		public override bool Equals(object obj)
		{
			// If they are the same instance, return true.
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (object.ReferenceEquals(obj, null) || !(obj is DefinedEntity))
			{
				return false;
			}	

			// They are both valid DefinedEntitys, so typecast
			DefinedEntity target = obj as DefinedEntity;
			// Equality rests on Id alone. Two entities never given an Id both hold -1 and so
			// compare equal.
			return this.Id.Equals(target.Id);
		}

		/// <summary>
		/// Implement our own method
		/// </summary>
		/// <returns>Returns an int.</returns>
		public override int GetHashCode()
		{
			// The hash comes from Id only, matching Equals. Changing Id while the entity is held
			// in a hashed collection leaves it unfindable there.
			return this.Id.GetHashCode();
		}

		#endregion

		//===============================================================
		#region Serialization Methods
		//===============================================================
		/// <summary>
		/// Serialize the DefinedEntity.
		/// </summary>
		/// <param name="xmlWriter">XmlWriter instance.</param>
		/// <param name="versionInfo">The current version of the market place exchange.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// ID is REQUIRED
			RcdSerialize.WriteAttribute(xmlWriter, "id", this._id.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// LastModified (need to force Utc dump - no local date time allowed)
			RcdSerialize.WriteDateTimeAttribute(xmlWriter, "lastModified", this.LastModified);

			// SourceNode is REQUIRED
			RcdSerialize.WriteAttribute(xmlWriter, "sourceNode", this._sourceNode.ToString("B"));
		}

		/// <summary>
		/// De-Serialize the DefinedEntity 
		/// </summary>
		/// <param name="xpathNavigator">XPathNavigator instance.</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Grab ID as it is REQUIRED
			this.Id = XmlConvert.ToInt32(xpathNavigator.GetAttribute("id", String.Empty));

			// Grab dateTime as local the attribute MUST be present.
			this.LastModified = XmlConvert.ToDateTime(xpathNavigator.GetAttribute("lastModified", String.Empty), XmlDateTimeSerializationMode.Local);

			// Grab sourceNode as it is REQUIRED
			this.SourceNode = XmlConvert.ToGuid(xpathNavigator.GetAttribute("sourceNode", String.Empty));
		}

		#endregion

		//===============================================================
		#region IValidate
		//===============================================================
		/// <summary>
		/// Implementing the Validate method from the IValidate interface.
		/// </summary>
		/// <returns>ArrayList.</returns>
		public ArrayList Validate()
		{
			ArrayList messages = new ArrayList();

			// Cache the object type and full type name for error messages
			string objectName = this.GetType().Name;
			string assemblyQualifiedName = this.GetType().AssemblyQualifiedName;
			
			// _lastModified has no initializer, and default(DateTime) equals new DateTime(1,1,1).
			// So a timestamp that was never set is caught here.
			if (Object.Equals(LastModifiedUtc, new DateTime(1,1,1)))
			{
				messages.Add(new ValidationMessage(Severity.Critical, 
					objectName, assemblyQualifiedName, Strings.lastModifiedProperty));
			}

			if (Object.Equals(SourceNode, Guid.Empty))
			{
				messages.Add(new ValidationMessage(Severity.Critical, 
					objectName, assemblyQualifiedName, Strings.sourceNodeProperty));
			}

			// Only -1 marks an unset Id. Other negative values pass this check.
			if (Object.Equals(Id, -1))
			{
				messages.Add(new ValidationMessage(Severity.Critical, 
					objectName, assemblyQualifiedName, Strings.IDProperty));
			}

			return	messages;
		}

		/// <summary>
		/// Implementing the Validate method from the IValidate interface.
		/// </summary>
		/// <param name="validationMessages">ArrayList of messages (by reference).</param>
		public void Validate(ArrayList validationMessages)
		{
			// This appends to the caller's list without clearing it, and a null list throws.
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
	#endregion
}
