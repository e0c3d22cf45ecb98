/*
 * Models representations loaded from XML. Each one has a domain ID, an integer domain tag, and a
 * name and description chosen from localized Name elements by a fixed locale fallback.
 * DefinedRepresentation adds its own enumeration members, references to other defined
 * representations (looked up through the manager's Representations collection) and two value merge
 * modes read from attributes. Serialization writes only the domain ID and resolves back to the
 * instance held by RepresentationManager.Instance. DefinedTypeValue pairs a defined representation
 * with an optional member, where no member means a null value. RepresentationCollection indexes
 * representations by tag and by ID.
 */
namespace RallaRia.RepresentationSystem {
	using System;
	using System.Xml;
	using System.Collections;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.Globalization;
	
	/// <summary>
	/// Summary description for Representation.
	/// </summary>
	public class Representation {
		/// <summary>
		/// Set once by the constructor; Load reads its Locale to choose the name, and the
		/// Description and Name setters raise its Changed flag.
		/// </summary>
		private RepresentationManager _representationManager;
		/// <summary>
		/// Stays null until Load runs; GetAttribute returns an empty string when the domainIDShort
		/// attribute is absent.
		/// </summary>
		private string _domainIDShort;
		private string _domainID = string.Empty;
		/// <summary>
		/// Holds -1 until Load reads domainTag; Equals and GetHashCode use only this tag.
		/// </summary>
		private int _domainTag = -1;
		private string _description = string.Empty;
		private string _name = string.Empty;
		/// <summary>
		/// Records which locale's Name element supplied _name and _description; Load sets it.
		/// </summary>
		private string _currentLocale = string.Empty;

		/// <summary>
		/// DefinedRepresentation.Load overwrites both merge modes, using RandomSample when the
		/// attribute is empty; EnumerationMember never changes these initial values.
		/// </summary>
		private ValueMergeMode _modeMutuallyExclusiveSamplesValueMergeMode = ValueMergeMode.Average;
		private ValueMergeMode _modeAggregateSamplesValueMergeMode = ValueMergeMode.Total;
		
		internal Representation(RepresentationManager representationManager) {
			_representationManager=representationManager;
		}

		public string CurrentLocale {
			get {
				return _currentLocale;
			}
		}

		public string DomainID {
			get {
				return _domainID;
			}
		}
		public int DomainTag {
			get {
				return _domainTag;
			}
		}
		public string Description {
			get {
				return _description;
			}
			// Changing the text through this setter sets the manager's Changed flag; Load writes
			// the fields directly and does not set it.
			set {
				_description = value;
				RepresentationManager.Changed=true;			
			}
		}
		public string Name {
			get {
				return _name;
			}
			set {
				_name = value;
				RepresentationManager.Changed=true;			
			}
		}

		public RepresentationManager RepresentationManager {
			get {
				return _representationManager;
			}
		}
		
		
		/// <summary>
		/// True only for a fixed set of tags; an unloaded instance with tag -1 returns false.
		/// </summary>
		public bool IsLayerSpecific {
			get {
				return DomainTag == 46 || 
					DomainTag == 45 || 
					DomainTag == 44 || 
					DomainTag == 47 || 
					DomainTag == 50 || 
					DomainTag == 49 || 
					DomainTag == 48 || 
					DomainTag == 51 || 
					DomainTag == 52 || 
					DomainTag == 6 || 
					DomainTag == 43 || 
					DomainTag == 35 || 
					DomainTag == 35 || 
					DomainTag == 36 || 
					DomainTag == 37 || 
					DomainTag == 103 || 
					DomainTag == 119 || 
					DomainTag == 120 || 
					DomainTag == 121 || 
					DomainTag == 122 || 
					DomainTag == 40 || 
					DomainTag == 41 || 
					DomainTag == 102 || 
					DomainTag == 108 || 
					DomainTag == 109 || 
					DomainTag == 110 || 
					DomainTag == 111 || 
					DomainTag == 52 || 
					DomainTag == 56 || 
					DomainTag == 55 || 
					DomainTag == 54 || 
					DomainTag == 57 || 
					DomainTag == 60 || 
					DomainTag == 59 || 
					DomainTag == 58 || 
					DomainTag == 61 || 
					DomainTag == 62 || 
					DomainTag == 53;
			}
		}

		/// <summary>
		/// The setters are internal so that only Load in this assembly changes the modes; the
		/// public properties are read-only.
		/// </summary>
		internal void SetMutuallyExclusiveSamplesValueMergeMode(ValueMergeMode value) {
			_modeMutuallyExclusiveSamplesValueMergeMode = value;
		}
		public ValueMergeMode MutuallyExclusiveSamplesValueMergeMode {
			get {
				return _modeMutuallyExclusiveSamplesValueMergeMode;
			}
		}

		internal void SetAggregateSamplesValueMergeMode(ValueMergeMode value) {
			_modeAggregateSamplesValueMergeMode = value;
		}
		public ValueMergeMode AggregateSamplesValueMergeMode {
			get {
				return _modeAggregateSamplesValueMergeMode;
			}
		}
		
		public string DomainIDShort {
			get {
				return _domainIDShort;
			}
		}		

		/// <summary>
		/// Reads the required domainID and domainTag attributes, then picks one Name child for the
		/// name and description. A missing domainID or domainTag attribute makes the indexer return
		/// null and the Value access throw. XmlConvert.ToInt32 throws FormatException for a tag
		/// that is not an integer. This base method does not use localeDependentOnly.
		/// </summary>
		internal void Load(XmlElement representationElement, Boolean localeDependentOnly) {
			if(representationElement == null)
				throw new ArgumentNullException("representationElement");

			// Name elements are namespace-qualified, so the XPath queries need the "ns" prefix
			// bound to the schema namespace.
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(representationElement.OwnerDocument.NameTable);
			nsmgr.AddNamespace("ns","urn:schemas-rallaria-com:Representation");

			_domainID = representationElement.Attributes["domainID"].Value;  
			_domainTag = XmlConvert.ToInt32(representationElement.Attributes["domainTag"].Value);

			_domainIDShort = representationElement.GetAttribute("domainIDShort");

			XmlNode localizedName;

			string language = string.Empty;
			if (!string.IsNullOrEmpty(_representationManager.Locale))
			{
				// Takes the language part of the manager locale, for example "fr-CA" gives "fr".
				language = _representationManager.Locale.Substring(0, 2);
			}
			string projectedLocale = string.Format(CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']", "ns", language);

			string preferredLocale = string.Format(CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']", "ns", _representationManager.Locale);

			string englishLocale = string.Format(CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']", "ns", "en");
			string usLocale = string.Format(CultureInfo.InvariantCulture, "{0}:Name[@locale='{1}']", "ns", "en-US");
			string defaultPath = string.Format(CultureInfo.InvariantCulture, "{0}:Name", "ns");

			// Tries the language-only locale first, then the full locale, then "en", then "en-US",
			// and finally the first Name. For example, with locale "fr-CA" and Name elements for
			// "fr" and "en", "fr" wins and _currentLocale becomes "fr". With only "en-US" present,
			// the fourth branch applies.
			if (representationElement.SelectSingleNode(projectedLocale, nsmgr) != null) {
				localizedName = representationElement.SelectSingleNode(projectedLocale, nsmgr);
				_currentLocale = language;
			} else if (representationElement.SelectSingleNode(preferredLocale, nsmgr) != null) {
				localizedName = representationElement.SelectSingleNode(preferredLocale, nsmgr);
				_currentLocale = _representationManager.Locale;
			} else if (representationElement.SelectSingleNode(englishLocale, nsmgr) != null) {
				localizedName = representationElement.SelectSingleNode(englishLocale, nsmgr);
				_currentLocale = "en";
			} else if (representationElement.SelectSingleNode(usLocale, nsmgr) != null) {
				localizedName = representationElement.SelectSingleNode(usLocale, nsmgr);
				_currentLocale = "en-US";
			} else {
				// Choose the first one.
				localizedName = representationElement.SelectNodes(defaultPath,nsmgr).Item(0);
				_currentLocale = localizedName.Attributes["locale"].Value;
			}

			_name =localizedName.InnerText;
			// The chosen Name element must carry a description attribute; its inner text becomes
			// the name.
			_description = localizedName.Attributes["description"].Value;
		}

		/// <summary>
		/// Two instances with the same DomainTag are equal even if they are different subclasses or
		/// have different IDs.
		/// </summary>
		public override bool Equals(object obj) {
			if(obj is Representation) {
				Representation rep2 = (Representation)obj;
				return this.DomainTag == rep2.DomainTag;
			}
			return false;
		}
		public override int GetHashCode() {
			return this.DomainTag.GetHashCode();
		}

		public override string ToString() {
			return _domainID.ToString();
		}
	}

	/// <summary>
	/// Defined Representation
	/// </summary>
	[ Serializable ]
	public class DefinedRepresentation : Representation, ISerializable {
		/// <summary>
		/// Public views over the private hashtables below; the constructor creates them before
		/// this.Load runs.
		/// </summary>
		public EnumerationMemberCollection EnumerationMembers;
		public DefinedRepresentationCollection DefinedRepresentations;

		/// <summary>
		/// Nothing in this code assigns Parent; callers set it.
		/// </summary>
		private DefinedRepresentation _parent;
		public DefinedRepresentation Parent  {
			get {
				return _parent;
			}
			set {
				_parent = value;
			}
		}

		/// <summary>
		/// Both tables are keyed by DomainID, and the collection Add methods keep an ID out of both
		/// tables if it is already in either one.
		/// </summary>
		private Hashtable _enumerationMembers = new Hashtable(16);
		private Hashtable _definedRepresentations = new Hashtable(16);

		/// <summary>
		/// Order matters here. base.Load sets DomainID and DomainTag first. The collections are
		/// created next, because the locale-dependent path of LoadEnumerationMembers reads
		/// EnumerationMembers. With localeDependentOnly false, this.Load does not call base.Load a
		/// second time.
		/// </summary>
		internal DefinedRepresentation(RepresentationManager representationManager,
			XmlElement xmlElement, bool localeDependentOnly) : base(representationManager) {

			// Load from Xml
			base.Load(xmlElement, localeDependentOnly);

			EnumerationMembers = new EnumerationMemberCollection(this);
			DefinedRepresentations = new DefinedRepresentationCollection(this);
			this.Load(xmlElement, localeDependentOnly);
		}

		/// <summary>
		/// A second call with localeDependentOnly true refreshes localized text. It reloads this
		/// representation's base attributes and each existing member's names, and it skips the
		/// references. Both merge modes are parsed again on every call.
		/// </summary>
		internal void Load(XmlElement definedRepresentationElement, Boolean localeDependentOnly) {

			if(definedRepresentationElement == null)
				throw new ArgumentNullException("definedRepresentationElement");

			
			// Load common attributes. If locale dependent only, just load the attributes
			// for the representation and the enumeration members.
			if(localeDependentOnly) {
				base.Load(definedRepresentationElement, localeDependentOnly);
			}

			// Load enumeration members
			this.LoadEnumerationMembers(definedRepresentationElement, localeDependentOnly);

			// Load referenced defined representations
			if(!localeDependentOnly) {
				this.LoadDefinedRepresentations(definedRepresentationElement);
			}

			// An empty attribute gives RandomSample. Otherwise Enum.Parse matches a member name
			// case-sensitively, and an unknown name becomes an ArgumentException whose message
			// includes this DomainID.
			string valueMode = definedRepresentationElement.GetAttribute("valueMergeMode");
			if(valueMode==string.Empty) {
				this.SetMutuallyExclusiveSamplesValueMergeMode(ValueMergeMode.RandomSample);
			} else {
				try{
					this.SetMutuallyExclusiveSamplesValueMergeMode((ValueMergeMode)Enum.Parse(typeof(ValueMergeMode), valueMode));
				}catch(ArgumentException) {
					throw new ArgumentException(string.Format(Strings.UnknownValueMergeMode, this.DomainID));
				}
			}

			// Same parsing rule for the aggregate mode, read from a separate attribute.
			valueMode = definedRepresentationElement.GetAttribute("aggregateSamplesValueMergeMode");
			if(valueMode==string.Empty) {
				this.SetAggregateSamplesValueMergeMode(ValueMergeMode.RandomSample);
			} else {
				try{
					this.SetAggregateSamplesValueMergeMode((ValueMergeMode)Enum.Parse(typeof(ValueMergeMode), valueMode));
				}catch(ArgumentException) {
					throw new ArgumentException(string.Format(Strings.UnknownValueMergeMode, this.DomainID));
				}
			}
		}

		private void LoadDefinedRepresentations(XmlElement definedRepresentationElement) {
			// GetElementsByTagName matches all descendants, not only direct children. Each
			// reference must resolve to a DefinedRepresentation, or an ArgumentException is
			// thrown; repeated IDs are skipped.
			XmlNodeList definedRepresentationsNode = definedRepresentationElement.GetElementsByTagName("DefinedTypeRepresentationRef");

			if(definedRepresentationsNode.Count > 0) {
				foreach(XmlNode enumerationMemberNode in definedRepresentationsNode) {
					// The lookup goes through the manager's collection by domain ID, so a
					// referenced representation must be registered before the one that refers to
					// it is loaded.
					DefinedRepresentation tempDefinedRepresentation = this.RepresentationManager.Representations[enumerationMemberNode.Attributes["definedTypeRepresentationID"].Value] as DefinedRepresentation;
					if(tempDefinedRepresentation!=null) {
						if(!_definedRepresentations.Contains(tempDefinedRepresentation.DomainID)) {
							_definedRepresentations.Add(tempDefinedRepresentation.DomainID, tempDefinedRepresentation);
						}
					}else {
						throw new ArgumentException(Strings.InvalidXmlData, string.Format(CultureInfo.CurrentCulture, "DefinedTypeRepresentation DomainID: {0}", enumerationMemberNode.Attributes["definedTypeRepresentationID"].Value));
					}
				}
			}
		}

		private void LoadEnumerationMembers(XmlElement definedRepresentationElement, Boolean localeDependentOnly) {
			// Collects every descendant DefinedTypeInstance element.
			XmlNodeList enumerationMembersNode = definedRepresentationElement.GetElementsByTagName("DefinedTypeInstance");

			if(enumerationMembersNode != null) {
				foreach(XmlNode enumerationMemberNode in enumerationMembersNode) {
					// When the first member with a given DomainID is kept, later duplicates are
					// built and then discarded.
					if(!localeDependentOnly) {
						// Create a new enumeration member if not locale dependent
						EnumerationMember em = new EnumerationMember(this.RepresentationManager, (XmlElement)enumerationMemberNode, localeDependentOnly);
						if(!_enumerationMembers.Contains(em.DomainID)) {
							_enumerationMembers.Add(em.DomainID, em);
						}
					} else {
						// if locale dependent, update the existing enumeration member
						if(this.EnumerationMembers[enumerationMemberNode.Attributes["domainID"].Value]!=null) {
							EnumerationMember tempEM = this.EnumerationMembers[enumerationMemberNode.Attributes["domainID"].Value];
							tempEM.Load((XmlElement)enumerationMemberNode, localeDependentOnly);
							if(!_enumerationMembers.Contains(tempEM.DomainID))
								_enumerationMembers.Add(tempEM.DomainID, tempEM);
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores only the domain ID and switches the type to DefinedRepresentationSerializer, so
		/// deserializing yields the instance registered in RepresentationManager.Instance rather
		/// than a new copy.
		/// </summary>
		[ SecurityPermission(SecurityAction.Demand, SerializationFormatter = true ) ]
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("domainID", this.DomainID);
			info.SetType(typeof(DefinedRepresentationSerializer));
		}

		/// <summary>
		/// Collection of reference enumeration members referenced
		/// by this representation
		/// </summary>
		public class EnumerationMemberCollection : ICollection {
			private DefinedRepresentation _parent;

			internal EnumerationMemberCollection(DefinedRepresentation definedRepresentation) {
				if(definedRepresentation == null)
					throw new ArgumentNullException("definedRepresentation");

				_parent = definedRepresentation;
			}

			/// <summary>
			/// Returns null for an unknown ID.
			/// </summary>
			public EnumerationMember this[string domainID] {
				get {
					if(domainID == null)
						throw new ArgumentNullException("domainID");

					return _parent._enumerationMembers[domainID] as EnumerationMember;
				}
			}

			/// <summary>
			/// Scans the members one by one, so each lookup costs time in proportion to the member
			/// count. If there is no match and the parent tag is 1010, the member keyed "dtiIdeal"
			/// is returned instead, or null if that key is absent too.
			/// </summary>
			public EnumerationMember this[int domainTag] {
				get {
					// Search for domain tag
					EnumerationMember em=null;
					foreach(EnumerationMember testEm in _parent._enumerationMembers.Values) {
						if(domainTag.Equals(testEm.DomainTag)) {
							em=testEm;
							break;
						}
					}
					
					if (null == em && _parent.DomainTag==1010) {
						// Workabout for DTI ideal values being passed in for domain tag 1010
						em = _parent._enumerationMembers["dtiIdeal"] as EnumerationMember;
					} 

					return em;
				}
			}


			public bool Contains(string domainID) {
				return _parent._enumerationMembers.Contains(domainID);
			}

			public void Add(EnumerationMember enumerationMember) {
				if(enumerationMember == null) {
					throw new ArgumentNullException("enumerationMember");
				}

				// An ID already present in either parent table is silently ignored, and Changed
				// stays unset in that case.
				if(!_parent._enumerationMembers.Contains(enumerationMember.DomainID) && !_parent._definedRepresentations.Contains(enumerationMember.DomainID)) {
					// The synchronized wrapper writes through to the same parent table and takes
					// its lock only for this call.
					Hashtable emSync = Hashtable.Synchronized(_parent._enumerationMembers);
					emSync.Add(enumerationMember.DomainID, enumerationMember);
					RepresentationManager.Changed = true;
				}


			}
			public void Remove(EnumerationMember enumerationMember) {
				if(enumerationMember == null)
					throw new ArgumentNullException("enumerationMember");

				// Removing an ID that is not present does nothing and leaves Changed unset.
				if(_parent._enumerationMembers.Contains(enumerationMember.DomainID)) {
					Hashtable emSync = Hashtable.Synchronized(_parent._enumerationMembers);
					emSync.Remove(enumerationMember.DomainID);
					RepresentationManager.Changed = true;
				}
			}

			#region ICollection Members

			public bool IsSynchronized {
				get {
					return _parent._enumerationMembers.Values.IsSynchronized;
				}
			}

			public int Count {
				get {
					return _parent._enumerationMembers.Values.Count;
				}
			}

			/// <summary>
			/// Copies the member objects, not the key/value entries.
			/// </summary>
			public void CopyTo(Array array, int index) {
				_parent._enumerationMembers.Values.CopyTo(array, index);
			}

			public void CopyTo(EnumerationMember[] members, int index) {
				_parent._enumerationMembers.Values.CopyTo(members, index);
			}
			public object SyncRoot {
				get {
					return _parent._enumerationMembers.Values.SyncRoot;
				}
			}

			#endregion

			#region IEnumerable Members

			/// <summary>
			/// Enumerates the members in the hashtable's own order, which is unspecified.
			/// </summary>
			public IEnumerator GetEnumerator() {
				return _parent._enumerationMembers.Values.GetEnumerator();
			}

			#endregion
		}

		/// <summary>
		/// Collection of defined representations referenced
		/// by this representation
		/// </summary>
		public class DefinedRepresentationCollection : ICollection {
			private DefinedRepresentation _parent;

			internal DefinedRepresentationCollection(DefinedRepresentation definedRepresentation) {
				_parent = definedRepresentation;
			}

			/// <summary>
			/// Returns null for an ID that is not referenced.
			/// </summary>
			public DefinedRepresentation this[string domainID] {
				get {
					if(domainID == null) {
						throw new ArgumentNullException("domainID");
					}

					return _parent._definedRepresentations[domainID] as DefinedRepresentation;
				}
			}

			public void Add(DefinedRepresentation definedRepresentation) {
				if(definedRepresentation == null) {
					throw new ArgumentNullException("definedRepresentation");
				}

				// Uses the same shared-ID rule as member Add: an ID already in either table is
				// ignored.
				if(!_parent._enumerationMembers.Contains(definedRepresentation.DomainID) && !_parent._definedRepresentations.Contains(definedRepresentation.DomainID)) {
					Hashtable emSync = Hashtable.Synchronized(_parent._definedRepresentations);
					emSync.Add(definedRepresentation.DomainID, definedRepresentation);
					RepresentationManager.Changed = true;
				}


			}
			public void Remove(DefinedRepresentation definedRepresentation) {
				if(definedRepresentation == null)
					throw new ArgumentNullException("definedRepresentation");

				if(_parent._definedRepresentations.Contains(definedRepresentation.DomainID)) {
					Hashtable emSync = Hashtable.Synchronized(_parent._definedRepresentations);
					emSync.Remove(definedRepresentation.DomainID);
					RepresentationManager.Changed = true;
				}
			}

			#region ICollection Members
			public bool IsSynchronized {
				get {
					return _parent._definedRepresentations.Values.IsSynchronized;
				}
			}

			public int Count {
				get {
					return _parent._definedRepresentations.Values.Count;
				}
			}

			public void CopyTo(Array array, int index) {
				_parent._definedRepresentations.Values.CopyTo(array, index);
			}

			public void CopyTo(DefinedRepresentation[] representations, int index) {
				_parent._definedRepresentations.Values.CopyTo(representations, index);
			}
			public object SyncRoot {
				get {
					return _parent._definedRepresentations.Values.SyncRoot;
				}
			}

			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator() {
				return _parent._definedRepresentations.Values.GetEnumerator();
			}

			#endregion
		}
	};

	/// <summary>
	/// Summary description for DefinedRepresentationSerializer
	/// </summary>
	[ Serializable ] 
	[ SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
	[ PermissionSet(SecurityAction.Demand, Name="FullTrust") ]
	internal sealed class DefinedRepresentationSerializer : IObjectReference, ISerializable {
		/// <summary>
		/// Filled from the "domainID" value written by DefinedRepresentation.GetObjectData.
		/// </summary>
		private string _domainID;

		private DefinedRepresentationSerializer(SerializationInfo info, StreamingContext context) {
			_domainID = info.GetString("domainID");
		}

		/// <summary>
		/// Replaces itself with the registered representation. The result is null if no
		/// representation with that ID is registered.
		/// </summary>
		public object GetRealObject(StreamingContext context) {
			return RepresentationManager.Instance.Representations[_domainID];
		}

		/// <summary>
		/// Writes nothing, because this type only ever appears as the target of SetType.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
		}
	};


	/// <summary>
	/// Summary description for DefinedTypeColumn.
	/// </summary>
	public class DefinedTypeColumn {
		/// <summary>
		/// The default constructor leaves both IDs empty; ColumnId later accepts only a non-empty
		/// value.
		/// </summary>
		private string _columnId = string.Empty;
		private string _representationDomainId = string.Empty;

		public string ColumnId {
			get {
				return _columnId;
			}
			set {
				if (string.IsNullOrEmpty(value)) 
				{
					throw new ArgumentException("value");
				}
				_columnId=value;
			}
		}
	
		public string RepresentationDomainId {
			get {
				return _representationDomainId;
			}
			set {
				_representationDomainId= value;
			}
		}

		/// <summary>
		/// Resolves through the singleton on every access. The result is null when the ID is
		/// unknown or is not a DefinedRepresentation. The collection indexer throws
		/// ArgumentNullException while the ID is still empty.
		/// </summary>
		public DefinedRepresentation DefinedRepresentation {
			get {
				return RepresentationManager.Instance.Representations[RepresentationDomainId] as DefinedRepresentation;
			}
		}

		public DefinedTypeColumn() {
		}

		public DefinedTypeColumn(string columnId, string representationDomainId) {
			ColumnId=columnId;
			RepresentationDomainId=representationDomainId;
		}
	}

	/// <summary>
	/// Summary description for DefinedTypeValue.
	/// </summary>
	public class DefinedTypeValue : IDefinedTypeValue {
		private DefinedRepresentation _definedRepresentation;
		/// <summary>
		/// A null member means the value itself is null, which IsNull and SetNull rely on.
		/// </summary>
		private EnumerationMember _targetEnumeration;

		public DefinedTypeValue(DefinedRepresentation definedRepresentation) {
			_definedRepresentation = definedRepresentation;
			_targetEnumeration=null;
		}
				
		public DefinedTypeValue (DefinedRepresentation definedRepresentation, EnumerationMember enumerationMember) {
			_definedRepresentation = definedRepresentation;
			_targetEnumeration = enumerationMember;
		}

		public EnumerationMember EnumerationMember {
			get {
				return _targetEnumeration;
			}
			set {
				_targetEnumeration=value;
			}
		}

		public Representation Representation {
			get {
				return _definedRepresentation;
			}
		}
		
		/// <summary>
		/// Returns the member's DomainID, or "&lt;null&gt;" when there is no member.
		/// </summary>
		public override string ToString() {
			if(IsNull)
				return "<null>";
			else
				return _targetEnumeration.DomainID;
		}

		/// <summary>
		/// Both flags are ignored; the output is the same as ToString().
		/// </summary>
		public string ToString(Boolean appendUnitsLabel, Boolean padDigits) {
			return ToString();
		}

		#region IValueType Members
		public bool IsNull {
			get {
				return _targetEnumeration==null;
			}
		}

		public void SetNull() {
			_targetEnumeration = null;
		}

		/// <summary>
		/// Returns false for any value that is not an IDefinedTypeValue. Two null values are equal,
		/// and two non-null values are equal only if they reference the same member object. The
		/// representations are not compared.
		/// </summary>
		public Boolean IsEqual(RallaRia.UnitSystem.IValueType value) {
			IDefinedTypeValue val = value as IDefinedTypeValue;

			if (val == null) return false; // different types

			// Handle comparison of null values
			if ((this.IsNull && value.IsNull) || (!this.IsNull && !value.IsNull)) {
				return (val.EnumerationMember == this.EnumerationMember);
			} 

			return false;
		}

		#endregion

		/// <summary>
		/// Accepts only the exact type DefinedTypeValue with the same representation DomainID,
		/// compared ordinally; anything else throws ArgumentException. A null member sorts first,
		/// and two nulls tie. Otherwise the members are ordered by DomainTag, so tags 3 and 7 give
		/// a negative result.
		/// </summary>
		public int CompareTo(Object number) {
			int returnVal = 0;

			if (number.GetType() == typeof (DefinedTypeValue)) {
				if (string.Compare(this.Representation.DomainID, ((DefinedTypeValue) number).Representation.DomainID, false, CultureInfo.InvariantCulture) == 0) {
					EnumerationMember thisValue = this.EnumerationMember;
					EnumerationMember argument = ((DefinedTypeValue) number).EnumerationMember;

					if ((thisValue == null) || (argument == null)) {
						returnVal = (thisValue == null) ? ((argument == null) ? 0 : -1) : 1;
					} else {
						returnVal = thisValue.DomainTag.CompareTo(argument.DomainTag);
					}
				} else {
					throw (new ArgumentException(Strings.ArgumentNotComparable, "number"));
				}
			} else {
				throw (new ArgumentException(Strings.ArgumentNotComparable, "number"));
			}
			return returnVal;
		}

		#region ICloneable Members

		public object Clone() {
			// The clone shares the same representation and member references; only the wrapper
			// object is new.
			return new DefinedTypeValue(this._definedRepresentation) { _targetEnumeration = this._targetEnumeration };
		}

		#endregion
	}

	/// <summary>
	/// Represents an instance of a specific DefinedRepresentation.
	/// </summary>
	public class EnumerationMember : Representation {
		

		/// <summary>
		/// Construction always loads the ID, tag and localized text through the base Load.
		/// </summary>
		internal EnumerationMember(RepresentationManager representationManager,
			XmlElement xmlElement, bool localeDependentOnly) : base(representationManager)
		{

			// Load from Xml
			base.Load(xmlElement, localeDependentOnly);
		}

		/// <summary>
		/// Acts only when refreshing locale text; a non-locale call leaves the member unchanged.
		/// </summary>
		internal void Load(XmlElement enumerationMemberElement, Boolean localeDependentOnly) {
			if(localeDependentOnly) {
				base.Load(enumerationMemberElement, localeDependentOnly);
			}
		}

	}

	/// <summary>
	/// Summary description for RepresentationCollection.
	/// </summary>
	public class RepresentationCollection : ICollection {
		/// <summary>
		/// Hashtable of representations indexed by domain tag
		/// </summary>
		private Hashtable _representations;

		/// <summary>
		/// Hashtable of representations indexed by domain id
		/// </summary>
		private Hashtable _representationsByName;


		/// <summary>
		/// Both tables start with capacity 16. The other constructor lets the caller size them.
		/// </summary>
		public RepresentationCollection() {
			// Create instance variables
			_representations = new Hashtable(16);
			_representationsByName = new Hashtable(16);
		}

		public RepresentationCollection(int initialSize) {
			// Create instance variables
			_representations = new Hashtable(initialSize);
			_representationsByName = new Hashtable(initialSize);
		}

		/// <summary>
		/// Indexer assignment replaces an entry with the same key instead of throwing. Each
		/// representation is entered in both tables: by tag and by ID.
		/// </summary>
		public void AddRepresentation(Representation representation) {
			if(representation==null) {
				throw new ArgumentNullException("representation");
			}
			_representations[representation.DomainTag]=representation;
			_representationsByName[representation.DomainID]=representation;
		}

		public bool Contains(string domainID) {
			// A null or empty ID throws ArgumentNullException; the string indexer applies the same
			// check.
			if (string.IsNullOrEmpty(domainID))
			{
				throw new ArgumentNullException("domainID");
			}
			return _representationsByName.ContainsKey(domainID);
		}

		public bool Contains(int domainTag) {
			return _representations.ContainsKey(domainTag);
		}

		public Representation this[string domainID] {
			get {
				if (string.IsNullOrEmpty(domainID))
				{
					throw new ArgumentNullException("domainID");
				}
				return _representationsByName[domainID] as Representation;
			}
		}

		public Representation this[int domainTag] {
			get {
				// Returns null for an unknown tag.
				return _representations[domainTag] as Representation;
			}
		}
		#region ICollection Members

		public bool IsSynchronized {
			get {
				return _representations.IsSynchronized;
			}
		}

		/// <summary>
		/// Count and enumeration come from the tag table, so they count distinct tags.
		/// </summary>
		public int Count {
			get {
				return _representations.Count;
			}
		}

		/// <summary>
		/// This overload copies the hashtable's key/value entries, while the typed overload copies
		/// only the representations.
		/// </summary>
		public void CopyTo(Array array, int index) {
			_representations.CopyTo(array, index);
		}

		public void CopyTo(Representation[] representations, int index) {
			_representations.Values.CopyTo(representations, index);
		}
		public object SyncRoot {
			get {
				return _representations.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator() {
			// Enumerates the representations in the tag table's unspecified order.
			return _representations.Values.GetEnumerator();
		}

		#endregion
	}

}
