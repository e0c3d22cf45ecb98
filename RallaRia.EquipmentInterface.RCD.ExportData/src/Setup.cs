/*
 * Holds the contents of an RCD export setup as one collection per entity kind, reads them from and
 * writes them to XML, and keeps a Guid-keyed cache of the entities it has read. DeSerialize walks
 * the Setup element's children with an XPathNavigator and dispatches on each child's local name.
 * It hands grouping elements such as Participant, Products, Equipment and FlagTypes to helper
 * methods that walk one level deeper. Each entity read is added to its collection unless Contains
 * already reports it, and most are registered through AddReferenceData so ContainsReferenceData
 * can return them by Erid later. Serialize writes the collections back in a fixed order, and
 * Validate gathers ValidationMessage items into an ArrayList.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Globalization;

using RallaRia.Utilities;
using RallaRia.Exceptions;

using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData 
{
	/// <summary>
	///  This class contains all the information contained in an RCD Export file.
	/// </summary>
	public class Setup : MarshalByRefObject, ICustomSerializable, IValidate
	{
		#region private member variables
		/// <summary>
		/// Owning setup file; Serialize reads its SourceApplication.ApplicationNode for the Node
		/// uuid and falls back to a new Guid while this is null.
		/// </summary>
		private SetupFile _parent;
		/// <summary>
		/// Starts at content version 3.11 from the constructor and is replaced by whatever
		/// FileSchemaVersion element DeSerialize meets.
		/// </summary>
		private FileSchemaVersion	_fileSchemaVersion;
		/// <summary>
		/// Cache of read entities keyed by their Erid Guid. The 16 is only the starting capacity.
		/// The first object added for a Guid stays, and later adds with the same Guid are ignored.
		/// </summary>
		private Hashtable _referenceData				= new Hashtable(16);
		/// <summary>
		/// Namespace of the outer Setup element; with the empty default the element is written with
		/// no namespace, while its children use their own fixed URNs.
		/// </summary>
		private string _nameSpace						= string.Empty;

		/// <summary>
		/// Each collection is created once here and only exposed through get-only properties, so
		/// callers and DeSerialize fill the same instances in place.
		/// </summary>
		private ClientCollection _clients = new ClientCollection();
		private OperatorCollection _operators = new OperatorCollection();
		private FarmCollection _farms = new FarmCollection();
		private FieldCollection _fields = new FieldCollection();
		private ChemicalCollection  _chemicals = new ChemicalCollection();
		private FertilizerCollection _fertilizers = new FertilizerCollection();
		private ProductMixCollection _productMixes = new ProductMixCollection();
		private CropCollection _crops = new CropCollection();
		private CropVarietyCollection _cropVarieties = new CropVarietyCollection();
		private ChemicalTypeCollection _chemicalTypes = new ChemicalTypeCollection();
		private FertilizerTypeCollection _fertilizerTypes = new FertilizerTypeCollection();
		private BrandCollection _brands = new BrandCollection();
		private MachineTypeCollection _machineTypes = new MachineTypeCollection();
		private ImplementTypeCollection _implementTypes = new ImplementTypeCollection();
		private FlagTypeCollection _flagTypes = new FlagTypeCollection();
		private MachineCollection _machines = new MachineCollection();
		private ImplementCollection _implements = new ImplementCollection();
		private JobCollection _jobs = new JobCollection();
		private TaskCollection _tasks = new TaskCollection();
		private UserDefinedTypeCollection _userDefinedTypes = new UserDefinedTypeCollection();
		private SequenceCollection _sequences = new SequenceCollection();
		private ImplementModelCollection _implementModels = new ImplementModelCollection();
		private MachineModelCollection _machineModels = new MachineModelCollection();
		#endregion

		#region Constructor(s)
		/// <summary>
		///  Constructor
		/// </summary>
		public Setup()
		{
			// Default version for a setup built in code. Reading a file overwrites it only if the
			// file has a FileSchemaVersion child.
			_fileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(3, 11));
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// RCD export file serialized namespace
		/// </summary>
		public string NameSpace
		{
			get {return _nameSpace;}
			set {_nameSpace = value;}
		}
		/// <summary>
		/// File schema version
		/// </summary>
		public FileSchemaVersion FileSchemaVersion
		{
			get {return _fileSchemaVersion;}
			set
			{
				// The setter routes the value through ParamUtils.AuditObjectNull before storing
				// it. DeSerialize assigns the field directly and so bypasses this step.
				ParamUtils.AuditObjectNull("FileSchemaVersion", value );
				_fileSchemaVersion = value;
			}
		}
		/// <summary>
		/// Reference to setup file that contains this setup
		/// </summary>
		public SetupFile Parent
		{
			get {return _parent;}
			set
			{
				// Same audit as FileSchemaVersion. Parent can still be null when it has never been
				// set, which Serialize handles.
				ParamUtils.AuditObjectNull("SetupFile Parent", value);
				_parent = value;
			}
		}
		/// <summary>
		/// List of clients contained in setup
		/// </summary>
		public ClientCollection Clients
		{
			// Returns the live collection rather than a copy, so adding or removing through it
			// changes what Serialize writes and what the Find methods search.
			get{return _clients;}
		}
		/// <summary>
		/// List of operators in this setup
		/// </summary>
		public OperatorCollection Operators 
		{
			get{return _operators;}
		}
		/// <summary>
		/// List of farms in this setup
		/// </summary>
		public FarmCollection Farms
		{
			get{return _farms;}
		}
		/// <summary>
		/// List of fields in this setup
		/// </summary>
		public FieldCollection Fields
		{
			get{return _fields;}
		}
		/// <summary>
		/// List of chemicals in this setup
		/// </summary>
		public ChemicalCollection Chemicals
		{
			get{return _chemicals;}
		}
		/// <summary>
		/// List of fertilizers in this setup
		/// </summary>
		public FertilizerCollection Fertilizers
		{
			get{return _fertilizers;}
		}
		/// <summary>
		/// List of product mixes in this setup
		/// </summary>
		public ProductMixCollection ProductMixes
		{
			get{return _productMixes;}
		}
		/// <summary>
		/// List of Crop Varitieties in this setup
		/// </summary>
		public CropVarietyCollection CropVarieties
		{
			get{return _cropVarieties;}
		}
		/// <summary>
		/// List of crops in this setup
		/// </summary>
		public CropCollection Crops
		{
			get{return _crops;}
		}
		/// <summary>
		/// List of fertilizer types in this setup
		/// </summary>
		public FertilizerTypeCollection FertilizerTypes
		{
			get{return _fertilizerTypes;}
		}
		/// <summary>
		/// List of chemical types in this setup
		/// </summary>
		public ChemicalTypeCollection ChemicalTypes
		{
			get{return _chemicalTypes;}
		}
		/// <summary>
		/// List of brands in this setup
		/// </summary>
		public BrandCollection Brands
		{
			get{return _brands;}
		}
		/// <summary>
		/// List of machine types in this setup
		/// </summary>
		public MachineTypeCollection MachineTypes
		{
			get{return _machineTypes;}
		}
		/// <summary>
		/// List of machines in this setup
		/// </summary>
		public MachineCollection Machines
		{
			get{return _machines;}
		}
		/// <summary>
		/// List of implement types in this setup
		/// </summary>
		public ImplementTypeCollection ImplementTypes
		{
			get{return _implementTypes;}
		}
		/// <summary>
		/// List of implements in this setup
		/// </summary>
		public ImplementCollection Implements
		{
			get{return _implements;}
		}
		/// <summary>
		/// List of flag types in this setup
		/// </summary>
		public FlagTypeCollection FlagTypes
		{
			get{return _flagTypes;}
		}
		/// <summary>
		/// List of jobs in this setup
		/// </summary>
		public JobCollection Jobs
		{
			get{return _jobs;}
		}
		/// <summary>
		/// List of tasks in this setup
		/// </summary>
		public TaskCollection Tasks
		{
			get{return _tasks;}
		}
		/// <summary>
		/// List of user defined types in this setup
		/// </summary>
		public UserDefinedTypeCollection UserDefinedTypes
		{
			get{return _userDefinedTypes;}
		}
		/// <summary>
		/// List of implement models in this setup
		/// </summary>
		public ImplementModelCollection ImplementModels
		{
			get{return _implementModels;}
		}
		/// <summary>
		/// List of sequences in this setup
		/// </summary>
		public SequenceCollection Sequences
		{
			get{return _sequences;}
		}
		/// <summary>
		/// List of machine models in this setup
		/// </summary>
		public MachineModelCollection MachineModels
		{
			get{return _machineModels;}
		}
      #endregion

		/// <summary>
		/// Find the specified crop
		/// </summary>
		/// <param name="cropId">crop to find</param>
		/// <returns>crop with the specified crop id</returns>
		public Crop FindCrop(int cropId)
		{
			// Linear scan by the integer Id, returning the first match. Crops are never put into
			// the reference cache by GetProducts, so a scan like this is how a crop is found.
			foreach(Crop crop in Crops)
			{
				if (crop.Id == cropId)
				{
					return crop;
				}
			}
			// No crop with that Id, including when Crops is empty.
			return null;
		}
		/// <summary>
		/// Find the specified generic product
		/// </summary>
		/// <param name="productRef">Reference to product required</param>
		/// <returns>generic product with the specified product ref</returns>
		public CropInput FindProduct(Guid productRef)
		{
			// Searches in a fixed order: fertilizers, chemicals, product mixes, then the varieties
			// of each crop. If two products shared an Erid, the one found first in this order
			// would be returned.
			foreach (Fertilizer fertilizer in Fertilizers)
			{
				if (fertilizer.Erid == productRef)
				{
					return fertilizer;
				}
			}
			foreach (Chemical chemical in Chemicals)
			{
				if (chemical.Erid == productRef)
				{
					return chemical;
				}
			}
			foreach (ProductMix productMix in ProductMixes)
			{
				if (productMix.Erid == productRef)
				{
					return productMix;
				}
			}
			// Varieties are reached through each crop's own CropVarieties list, not through this
			// setup's CropVarieties collection.
			foreach (Crop crop in Crops)
			{
				foreach (CropVariety variety in crop.CropVarieties)
				{
					if (variety.Erid == productRef)
					{
						return variety;
					}
				}
			}

			// Null when the Guid matches nothing in any of the four groups.
			return null;
		}
		/// <summary>
		/// Find the specified task
		/// </summary>
		/// <param name="taskRef">Reference to task required</param>
		/// <returns>task with the specified task ref</returns>
		public Task FindTask(Guid taskRef)
		{
			// First task whose Erid equals taskRef, or null when none does.
			foreach(Task task in Tasks)
			{
				if (task.Erid == taskRef)
				{
					return task;
				}
			}
			return null;
		}
		/// <summary>
		/// Find the specified field
		/// </summary>
		/// <param name="fieldRef">Reference to field required</param>
		/// <returns>field with the specified field ref</returns>
		public Field FindField(Guid fieldRef)
		{
			// First field whose Erid equals fieldRef, or null when none does.
			foreach(Field field in Fields)
			{
				if (field.Erid == fieldRef)
				{
					return field;
				}
			}
			return null;
		}
		/// <summary>
		/// Look for cached reference object
		/// </summary>
		/// <param name="eridReference">EntityReplication Id of entity require</param>
		/// <param name="setReference">Reference object to be returned</param>
		/// <param name="referenceType">Type of reference object</param>
		/// <returns>boolean indicating if found</returns>
		public bool ContainsReferenceData(Guid eridReference, out object setReference, System.Type referenceType)
		{
			// The out value and the result default to null and false, which is what a caller gets
			// for a Guid that has not been registered yet. Entities appearing later in the file
			// are therefore unknown while earlier ones are being read.
			setReference = null;
			bool returnValue = false;
			if (_referenceData.ContainsKey(eridReference))
			{
				object obj = _referenceData[eridReference];
				// Accepts an exact type match or a derived class. For example, an object of class
				// B that derives from A matches a request for A, but not one for an unrelated C.
				// IsSubclassOf does not look at interfaces, so an interface type passed as
				// referenceType only matches through the equality test.
				if (obj.GetType() == referenceType || obj.GetType().IsSubclassOf(referenceType))
				{
					setReference = _referenceData[eridReference];
					returnValue = true;
				}
				else
				{
					// On a type mismatch, builds an ApplicationException from
					// Strings.InvalidReferenceLookup with the Guid in braces format, the requested
					// type and the stored type, and passes it to ExceptionManager.Throw.
					ExceptionManager.Throw(new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.InvalidReferenceLookup,eridReference.ToString("B"),referenceType.ToString(),obj.GetType())));
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Add entity to cache of reference data
		/// </summary>
		/// <param name="eridReference">EntityReplication Id of entity</param>
		/// <param name="referenceData">Entity to be added</param>
		public void AddReferenceData(Guid eridReference, object referenceData)
		{
			// Checked first because Hashtable.Add throws on a key that is already present. With
			// this check, a repeated Erid keeps the object registered first.
			if (!_referenceData.ContainsKey(eridReference))
			{
				_referenceData.Add(eridReference, referenceData);
			}
		}

		/// <summary>
		/// Populate participant collections
		/// </summary>
		void GetParticipants(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Steps into the Participant element. Each child is dispatched on its local name, and
			// names not listed are skipped.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "Client":
							Client client = new Client();
							// SchemaParent is assigned before DeSerialize, so the object already
							// has its owning Setup while it reads its own content.
							client.SchemaParent = this;
							client.DeSerialize(xpathNavigator, versionInfo);
							if (!Clients.Contains(client))
							{
								Clients.Add(client);
							}
							// Registered even when Contains found an equal client already. Because
							// AddReferenceData keeps the first entry, the cache may then point to
							// a different instance than the collection.
							AddReferenceData(client.Erid, client);
							break;
						case "Operator":
							Operator oper = new Operator();
							oper.SchemaParent = this;
							oper.DeSerialize(xpathNavigator, versionInfo);
							if (!Operators.Contains(oper))
							{
								Operators.Add(oper);
							}
							AddReferenceData(oper.Erid, oper);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				// Returns the navigator to the Participant element. The DeSerialize loop then
				// calls MoveToNext from there and continues with the Setup's next child. Each
				// child DeSerialize call must likewise leave the navigator on the element it was
				// given.
				xpathNavigator.MoveToParent();
			}
		}
		/// <summary>
		/// Populate flag type collection
		/// </summary>
		void GetFlagTypes(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						// Only NamedFlagType children are read, and unlike most other entities
						// they get no SchemaParent here.
						case "NamedFlagType":
							NamedFlagType flagType = new NamedFlagType();
							flagType.DeSerialize(xpathNavigator, versionInfo);
							if (!FlagTypes.Contains(flagType))
							{
								FlagTypes.Add(flagType);
							}
							AddReferenceData(flagType.Erid, flagType);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				// Restores the navigator to the FlagTypes element for the outer loop.
				xpathNavigator.MoveToParent();
			}
		}
		/// <summary>
		/// Populate equipment collections
		/// </summary>
		void GetEquipmentTypes(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						// Machines and implements come from inside the Equipment grouping element
						// that Serialize writes around them.
						case "Machine":
							Machine  machine = new Machine();
							machine.SchemaParent = this;
							machine.DeSerialize(xpathNavigator, versionInfo);
							if (!Machines.Contains(machine))
							{
								Machines.Add(machine);
							}
							AddReferenceData(machine.Erid, machine);
							break;
						case "Implement":
							Implement  implement = new Implement();
							implement.SchemaParent = this;
							implement.DeSerialize(xpathNavigator, versionInfo);
							if (!Implements.Contains(implement))
							{
								Implements.Add(implement);
							}
							AddReferenceData(implement.Erid, implement);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				// Back to the Equipment element so the outer loop's MoveToNext continues among the
				// Setup's children.
				xpathNavigator.MoveToParent();
			}
		}
		/// <summary>
		/// Populate Product collections
		/// </summary>
		void GetProducts(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "Chemical":
							Chemical chemical = new Chemical();
							chemical.SchemaParent = this;
							chemical.DeSerialize(xpathNavigator, versionInfo);
							if (!Chemicals.Contains(chemical))
							{
								Chemicals.Add(chemical);
							}
							AddReferenceData(chemical.Erid, chemical);
							break;
						case "Fertilizer":
							Fertilizer fertilizer = new Fertilizer();
							fertilizer.SchemaParent = this;
							fertilizer.DeSerialize(xpathNavigator, versionInfo);
							if (!Fertilizers.Contains(fertilizer))
							{
								Fertilizers.Add(fertilizer);
							}
							AddReferenceData(fertilizer.Erid, fertilizer);
							break;
						// Crops go into Crops only and are not registered with AddReferenceData,
						// so ContainsReferenceData reports false for a crop's Erid.
						case "Crop":
							Crop crop = new Crop();
							crop.SchemaParent = this;
							crop.DeSerialize(xpathNavigator, versionInfo);
							if (!Crops.Contains(crop))
							{
								Crops.Add(crop);
							}
							break;
						case "ProductMix":
							ProductMix productMix = new ProductMix();
							productMix.SchemaParent = this;
							// The fixed 1.1 version replaces the caller's versionInfo. This
							// matches the version that Serialize uses for product mixes, so
							// writing and reading them agree.
							productMix.DeSerialize(xpathNavigator, /*must use ver 1.1 here*/new VersionInfo(1,1));
							if (!ProductMixes.Contains(productMix))
							{
								ProductMixes.Add(productMix);
							}
							AddReferenceData(productMix.Erid, productMix);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				// Navigator returns to the Products element.
				xpathNavigator.MoveToParent();
			}
		}

		#region ICustomSerializable Members
		/// <summary>
		/// Writes one Setup element in a fixed child order: schema version, synchronization block,
		/// participants, farms, fields, fertilizer and chemical types, Products, machine and
		/// implement types, Equipment, tasks, FlagTypes, brands, jobs, user defined types,
		/// sequences, machine models and implement models. The crop varieties collection is not
		/// written at this level.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			//Setup
			xmlWriter.WriteStartElement("Setup",_nameSpace);

			//FileSchemaVersion
			_fileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:Setup";
			// The version object's NameSpace is overwritten with the Setup URN before it is
			// written, whatever it held before.
			_fileSchemaVersion.Serialize(xmlWriter, versionInfo);
			//Synchronization
			xmlWriter.WriteStartElement("bt", "Synchronization", "urn:schemas-rallaria-com:BasicTypes");

			//NodeVersions
			xmlWriter.WriteStartElement("bt", "NodeVersions", "urn:schemas-rallaria-com:BasicTypes");
			//Node
			xmlWriter.WriteStartElement("bt", "Node", "urn:schemas-rallaria-com:BasicTypes");
			// Without a Parent, each call writes a newly generated Guid, so two serializations of
			// the same setup carry different Node uuids.
			if(Parent != null)
				RcdSerialize.WriteAttribute(xmlWriter, "uuid", Parent.SourceApplication.ApplicationNode.ToString("B"));
			else
				RcdSerialize.WriteAttribute(xmlWriter, "uuid", System.Guid.NewGuid().ToString("B"));
			// lastSeen is the local time at the moment of writing, not a stored value.
			RcdSerialize.WriteDateTimeAttribute(xmlWriter, "lastSeen", System.DateTime.Now);
			xmlWriter.WriteEndElement(); // </Node>
			xmlWriter.WriteEndElement(); //</NodeVersions>
			//EntityDeletions
			xmlWriter.WriteStartElement("bt", "EntityDeletions", "urn:schemas-rallaria-com:BasicTypes");

			// EntityDeletions is always written as an empty element.
			xmlWriter.WriteEndElement();//</EntityDeletions>

			xmlWriter.WriteEndElement();//</Synchronization>
			
			//Participant Client
			foreach(Client client in Clients)
			{
					// Each client gets its own Participant wrapper. All clients are written before
					// any operator, and GetParticipants reads both kinds back from such wrappers.
					xmlWriter.WriteStartElement("Participant", "urn:schemas-rallaria-com:RCD:Setup");
					client.Serialize(xmlWriter, versionInfo);
					xmlWriter.WriteEndElement();

			}
			//Participant Operator
			foreach(Operator oper in Operators)
			{
				xmlWriter.WriteStartElement("Participant", "urn:schemas-rallaria-com:RCD:Setup");
				oper.Serialize(xmlWriter, versionInfo);
				xmlWriter.WriteEndElement();

			}

			//Farm
			foreach(Farm farm in Farms)
			{
				// Farms and fields are written bare at Setup level, which is where DeSerialize
				// looks for them.
				farm.Serialize(xmlWriter, versionInfo);
			}
			//Field
			foreach(Field field in Fields)
			{
				field.Serialize(xmlWriter, versionInfo);
			}
			//FertilizerType
			foreach(FertilizerType type in FertilizerTypes)
			{
				type.Serialize(xmlWriter, versionInfo);
			}
			//ChemicalType
			foreach(ChemicalType type in ChemicalTypes)
			{
				type.Serialize(xmlWriter, versionInfo);
			}
			// The Products wrapper is only written when at least one of the four lists has items.
			// For example, 0 chemicals, 2 fertilizers, 0 crops and 1 mix give one Products element
			// holding 2 fertilizers followed by 1 mix.
			if (Chemicals.Count + Fertilizers.Count + Crops.Count + ProductMixes.Count > 0)
			{
				xmlWriter.WriteStartElement("Products", "urn:schemas-rallaria-com:RCD:Setup");
				//Chemical
				if (Chemicals.Count > 0)
				{
					foreach(Chemical chemical in Chemicals)
					{
						chemical.Serialize(xmlWriter, versionInfo);
					}
				}
				//Fertilizer
				if (Fertilizers.Count > 0)
				{
					foreach(Fertilizer fertilizer in Fertilizers)
					{
						fertilizer.Serialize(xmlWriter, versionInfo);
					}
				}
				if (Crops.Count > 0)
				{
					foreach(Crop crop in Crops)
					{
						crop.Serialize(xmlWriter, versionInfo);
					}
				}
				if (ProductMixes.Count > 0)
				{
					foreach(ProductMix productMix in ProductMixes)
					{
						// Product mixes ignore versionInfo and always use 1.1, matching
						// GetProducts.
						productMix.Serialize(xmlWriter, /*must use version 1.1 here*/new VersionInfo(1, 1));
					}
				}
				xmlWriter.WriteEndElement();
			}

			//MachineType
			foreach(MachineType type in MachineTypes)
			{
				type.Serialize(xmlWriter, versionInfo);
			}
			//ImplementType
			foreach(ImplementType type in ImplementTypes)
			{
				type.Serialize(xmlWriter, versionInfo);
			}
			// Equipment is written only when there is at least one machine or implement, and
			// machines come before implements inside it.
			if (Machines.Count + Implements.Count > 0)
			{
				xmlWriter.WriteStartElement("Equipment", "urn:schemas-rallaria-com:RCD:Setup");
				//Machine
				if (Machines.Count > 0)
				{
					foreach(Machine machine in Machines)
					{
						machine.Serialize(xmlWriter, versionInfo);
					}
				}
				//Implement
				if (Implements.Count > 0)
				{
					foreach(Implement implement in Implements)
					{
						implement.Serialize(xmlWriter, versionInfo);
					}
				}
				xmlWriter.WriteEndElement();
			}
			//task
			foreach(Task task in Tasks)
			{
				task.Serialize(xmlWriter, versionInfo);
			}

			//FlagTypes
			if (FlagTypes.Count > 0)
			{
				// The wrapper is written whenever FlagTypes has any entry. Only NamedFlagType
				// items are written inside it, so a list with no NamedFlagType produces an empty
				// FlagTypes element.
				xmlWriter.WriteStartElement("FlagTypes", "urn:schemas-rallaria-com:RCD:Setup");
				foreach(FlagType flag in FlagTypes)
				{
					if (flag is NamedFlagType)
					{
						((NamedFlagType)flag).Serialize(xmlWriter, versionInfo);
					}
				}
				xmlWriter.WriteEndElement();
			}
			//Brands
			foreach(Brand brand in Brands)
			{
				brand.Serialize(xmlWriter, versionInfo);
			}
			//Job
			if (Jobs.Count > 0)
			{
				foreach(Job job in Jobs)
				{
					// Jobs are written bare. The Count test only guards a loop that would do
					// nothing anyway.
					job.Serialize(xmlWriter, versionInfo);
				}
			}
			//UserDefinedType
			foreach(UserDefinedType type in UserDefinedTypes)
			{
				type.Serialize(xmlWriter, versionInfo);
			}
			//Sequence
			foreach(Sequence sequence in Sequences)
			{
				sequence.Serialize(xmlWriter, versionInfo);
			}
			//MachineModel
			foreach(MachineModel model in MachineModels)
			{
				model.Serialize(xmlWriter, versionInfo);
			}
			//ImplementModel
			foreach(ImplementModel model in ImplementModels)
			{
				model.Serialize(xmlWriter, versionInfo);
			}
			// Closes Setup. Every Start call above has a matching End, either in the same block or
			// inside a conditional that opened it.
			xmlWriter.WriteEndElement();//</Setup>
		}

		/// <summary>
		/// Reads the children of the element the navigator is on, matching each local name against
		/// the names Serialize writes, and leaves the navigator back on that element afterwards.
		/// Names not listed are ignored. Lookups through the reference cache only see entities
		/// whose elements came earlier in the file.
		/// </summary>
		public void DeSerialize(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Setup
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "FileSchemaVersion":
							FileSchemaVersion fscv = new FileSchemaVersion();
							fscv.DeSerialize(xpathNavigator, versionInfo);
							// Replaces the default 3.11 version set by the constructor.
							_fileSchemaVersion = fscv;
							break;
						case "Participant":
							// Each Participant element goes through GetParticipants, which adds
							// the clients and operators found inside it.
							GetParticipants(xpathNavigator, versionInfo);
							break;
						case "Farm":
							Farm farm = new Farm();
							farm.SchemaParent = this;
							farm.DeSerialize(xpathNavigator, versionInfo);
							// Contains decides duplicates by the collection's own comparison.
							// AddReferenceData below still runs either way, and the first object
							// registered for an Erid is kept.
							if (!Farms.Contains(farm))
							{
								Farms.Add(farm);
							}
							AddReferenceData(farm.Erid, farm);
							break;
						case "Field":
							Field field = new Field();
							field.SchemaParent = this;
							field.DeSerialize(xpathNavigator, versionInfo);
							if (!Fields.Contains(field))
							{
								Fields.Add(field);
							}
							AddReferenceData(field.Erid, field);
							break;
						case "FertilizerType":
							// Fertilizer, chemical and implement types, brands and sequences get
							// no SchemaParent before being read, unlike most other entities here.
							FertilizerType fType = new FertilizerType();
							fType.DeSerialize(xpathNavigator, versionInfo);
							if (!FertilizerTypes.Contains(fType))
							{
								FertilizerTypes.Add(fType);
							}
							AddReferenceData(fType.Erid, fType);
							break;
						case "ChemicalType":
							ChemicalType cType = new ChemicalType();
							cType.DeSerialize(xpathNavigator, versionInfo);
							if (!ChemicalTypes.Contains(cType))
							{
								ChemicalTypes.Add(cType);
							}
							AddReferenceData(cType.Erid, cType);
							break;
						// The Equipment, FlagTypes and Products grouping elements are each handed
						// to a helper that walks one level deeper.
						case "Equipment":
							GetEquipmentTypes(xpathNavigator, versionInfo);
							break;
						case "Task":
							Task task = new Task();
							task.SchemaParent = this;
							task.DeSerialize(xpathNavigator, versionInfo);
							if (!Tasks.Contains(task))
							{
								Tasks.Add(task);
							}
							AddReferenceData(task.Erid, task);
							break;
						case "FlagTypes":
							GetFlagTypes(xpathNavigator, versionInfo);
							break;
						case "Products":
							GetProducts(xpathNavigator, versionInfo);
							break;
						case "MachineType":
							MachineType mType = new MachineType();
							mType.SchemaParent = this;
							mType.DeSerialize(xpathNavigator, versionInfo);
							if (!MachineTypes.Contains(mType))
							{
								MachineTypes.Add(mType);
							}
							AddReferenceData(mType.Erid, mType);
							break;
						case "ImplementType":
							ImplementType iType = new ImplementType();
							iType.DeSerialize(xpathNavigator, versionInfo);
							if (!ImplementTypes.Contains(iType))
							{
								ImplementTypes.Add(iType);
							}
							AddReferenceData(iType.Erid, iType);
							break;
						case "Brand":
							Brand brand = new Brand();
							brand.DeSerialize(xpathNavigator, versionInfo);
							if (!Brands.Contains(brand))
							{
								Brands.Add(brand);
							}
							AddReferenceData(brand.Erid, brand);
							break;
						case "Job":
							Job job = new Job();
							job.SchemaParent = this;
							job.DeSerialize(xpathNavigator, versionInfo);
							if (!Jobs.Contains(job))
							{
								Jobs.Add(job);
							}
							AddReferenceData(job.Erid, job);
							break;
						case "UserDefinedType":
							UserDefinedType type = new UserDefinedType();
							type.SchemaParent = this;
							type.DeSerialize(xpathNavigator, versionInfo);
							if (!UserDefinedTypes.Contains(type))
							{
								UserDefinedTypes.Add(type);
							}
							AddReferenceData(type.Erid, type);
							break;
						case "Sequence":
							Sequence sequence = new Sequence();
							sequence.DeSerialize(xpathNavigator, versionInfo);
							if (!Sequences.Contains(sequence))
							{
								Sequences.Add(sequence);
							}
							AddReferenceData(sequence.Erid, sequence);
							break;
						case "ImplementModel":
							ImplementModel implementModel = new ImplementModel();
							implementModel.SchemaParent = this;
							implementModel.DeSerialize(xpathNavigator, versionInfo);
							if (!ImplementModels.Contains(implementModel))
							{
								ImplementModels.Add(implementModel);
							}
							AddReferenceData(implementModel.Erid, implementModel);
							break;
						case "MachineModel":
							MachineModel machineModel = new MachineModel();
							machineModel.SchemaParent = this;
							machineModel.DeSerialize(xpathNavigator, versionInfo);
							if (!MachineModels.Contains(machineModel))
							{
								MachineModels.Add(machineModel);
							}
							AddReferenceData(machineModel.Erid, machineModel);
							break;
					}
				} while (xpathNavigator.MoveToNext());
				// Puts the navigator back on the element it started on, so the caller's position
				// is unchanged.
				xpathNavigator.MoveToParent();
			}
		}
		#endregion

		#region Validation
		/// <summary>
		/// Validate the setup
		/// </summary>
		/// <returns>ArrayList of validation results</returns>
		public ArrayList Validate()
		{
			// New list for each call, so results from earlier calls are not repeated.
			ArrayList validationResults = new ArrayList();

			string objectname = this.GetType().Name;
			// The class name and assembly-qualified type name label any message this method adds
			// itself.
			string objectid = this.GetType().AssemblyQualifiedName;

			if (FileSchemaVersion == null)
			{
				// A null version is reported as an Error message rather than thrown. Otherwise the
				// version appends its own messages to the same list.
				validationResults.Add(new ValidationMessage(Severity.Error,objectname, objectid, Strings.FileSchemaVersionNull));
			}
			else
			{
				FileSchemaVersion.Validate(validationResults);
			}

			// Of the collections, only Clients are validated here.
			foreach(Client client in Clients)
			{
				client.Validate(validationResults);
			}
			return validationResults;
		}
		/// <summary>
		/// Validate the setup
		/// </summary>
		/// <param name="validationMessages">ArrayList receiving the validation results</param>
		public void Validate(ArrayList validationMessages)
		{
			// Appends a fresh result list to the caller's list, so calling it twice with the same
			// list adds each message twice.
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
}
