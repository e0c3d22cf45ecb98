using System;
using System.Collections;
using System.Globalization;
using System.Xml; 
using System.Xml.XPath;
using System.Xml.Schema;
using RallaRia.Exceptions;
using RallaRia.Utilities;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	#region FunctionTypeChoice 
	/// <summary>
	/// This class represents <MachineModel/> element in a setup file.
	/// </summary>
	[Serializable]
	public class FunctionTypeChoice : ICustomSerializable
	{
		private DefinedTypeValue _functionType;
		private MachineModel _schemaParent;

		/// <summary>
		/// Gets or sets the functionType.
		/// <para>
		/// This property maps to the required 'FunctionType' element of type 'DefinedTypeValue' from namespace 'urn:schemas-rallaria-com:RCD:Setup'. 
		/// </para>
		/// </summary>
		/// <value>The functionType.</value>
		public DefinedTypeValue FunctionType
		{
			get{return _functionType;}
			set{_functionType = value;}
		}

		/// <summary>
		/// Gets or sets the schema parent.
		/// </summary>
		/// <value>The schema parent.</value>
		public MachineModel SchemaParent
		{
			get{return _schemaParent;}
			set{_schemaParent = value;}
		}

		/// <summary>
		/// Serializes the current instance to the specified XML writer.
		/// </summary>
		/// <param name="xmlWriter">XML writer.</param>
		/// <param name="versionInfo">Version info.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			//writing the element, "MachineModel"
			xmlWriter.WriteStartElement("MachineModel", "urn:schemas-rallaria-com:RCD:Setup");

			//Start child element, "FunctionType"
			if(_functionType != null)
			{
				// The element is named dtFunctionTypeChoice and DeSerialize reads that name;
				// change both together or the value will not round-trip.
				RcdSerialize.WriteDTElement(xmlWriter, "dtFunctionTypeChoice", _functionType);
			}
			//End child element "FunctionType"		

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// De-serializes the current instance of this class from xpathDocument.
		/// </summary>
		/// <param name="xpathNavigator">XPath navigator.</param>
		/// <param name="versionInfo">Version info.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if(xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						//De Serialize the element "FunctionType" if it exists
						case "dtFunctionTypeChoice":
						{
							_functionType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
							break;
						}
						default:
						{
							break;
						}
					}
				}while(xpathNavigator.MoveToNext());

				// Returns the navigator to the element it was given, so the caller's sibling loop
				// can go on.
				xpathNavigator.MoveToParent();
			}
		}
	}
	#endregion 

	#region ConnectionDistance
	/// <summary>
	/// This class represents <ConnectionDistance/> element in a setup file.
	/// </summary>
	[Serializable]
	public class ConnectionDistance : ICustomSerializable
	{
		private VariableNumber _nonSteeringAxleToConnectionOffset;
		private DefinedTypeValue _connectionType;
		private MachineOffsets _schemaParent;

		/// <summary>
		/// Gets or sets the non steering axle to connection offset.
		/// <para>
		/// This property maps to the required 'NonSteeringAxleToConnectionOffset' element of type 'VariableNumber' from namespace 'urn:schemas-rallaria-com:RCD:Setup'. 
		/// </para>
		/// </summary>
		/// <value>The non steering axle to connection offset.</value>
		public VariableNumber NonSteeringAxleToConnectionOffset
		{
			get{return _nonSteeringAxleToConnectionOffset;}
			set{_nonSteeringAxleToConnectionOffset = value;}
		}

		/// <summary>
		/// Gets or sets the type of the connection.
		/// <para>
		/// This property maps to the required 'ConnectionType' element of type 'DefinedTypeValue' from namespace 'urn:schemas-rallaria-com:RCD:Setup'. 
		/// </para>
		/// </summary>
		/// <value>The type of the connection.</value>
		public DefinedTypeValue ConnectionType
		{
			get{return _connectionType;}
			set{_connectionType = value;}
		}

		/// <summary>
		/// Gets or sets the schema parent.
		/// </summary>
		/// <value>The schema parent.</value>
		public MachineOffsets SchemaParent
		{
			get{return _schemaParent;}
			set{_schemaParent = value;}
		}

		/// <summary>
		/// Serializes the current instance to the specified XML writer.
		/// </summary>
		/// <param name="xmlWriter">XML writer.</param>
		/// <param name="versionInfo">Version info.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			//writing the element, "ConnectionDistance"
			xmlWriter.WriteStartElement("ConnectionDistance", "urn:schemas-rallaria-com:RCD:Setup");

			//Start child element, "NonSteeringAxleToConnectionOffset"
			if(_nonSteeringAxleToConnectionOffset != null)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrNonSteeringAxleToConnectionOffset", _nonSteeringAxleToConnectionOffset);
			}

			//Start child element, "ConnectionType"
			if(_connectionType != null)
			{
				RcdSerialize.WriteDTElement(xmlWriter, "ConnectionType", _connectionType);
			}
			//End child element "ConnectionType"		

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// De-serializes the current instance of this class from xpathDocument.
		/// </summary>
		/// <param name="xpathNavigator">XPath navigator.</param>
		/// <param name="versionInfo">Version info.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if(xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						//De Serialize the element "NonSteeringAxleToConnectionOffset" if it exists
						case "vrNonSteeringAxleToConnectionOffset":
						{
							_nonSteeringAxleToConnectionOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						}
						//De Serialize the element "ConnectionType" if it exists
						case "ConnectionType":
						{
							_connectionType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
							break;
						}
						default:
						{
							break;
						}
					}
				}while(xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}
		}
	}
	#endregion 

	#region SetupFile
	/// <summary>
	/// Represents a setup file element
	/// </summary>
	public class SetupFile: MarshalByRefObject, ICustomSerializable
	{
		private string _language = string.Empty;
		private Exception _exception;
		private Setup _setup;
		private	SourceApplication _sourceApplication;

		/// <summary>
		/// the value for the language attribute of the setup file element
		/// </summary>
		public string Language
		{
			get { return _language; }
			set 
			{ 
				ParamUtils.AuditStringEmpty("Language", value);
				_language = StringValidation.MakeValidStringAttribute(value);
			}
		}

		/// <summary>
		/// the setup element in the setup file
		/// </summary>
		public Setup Setup
		{
			get { return _setup; }
			set 
			{ 
				ParamUtils.AuditObjectNull("Setup", value);
				_setup = value; 
			}
		}

		/// <summary>
		/// the source application that created the setup file
		/// </summary>
		public SourceApplication SourceApplication
		{
			get { return _sourceApplication; }
			set 
			{ 
				ParamUtils.AuditObjectNull("SourceApplication", value);
				_sourceApplication = value; 
			}
		}

		/// <summary>
		/// Gets or sets the exception.
		/// </summary>
		/// <value>The exception.</value>
		public Exception Exception
		{
			get{return _exception;}
			set{_exception = value;}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SetupFile"/> class.
		/// </summary>
		public SetupFile(){}

		/// <summary>
		/// Initializes a new instance of the <see cref="SetupFile"/> class.
		/// </summary>
		/// <param name="language">the language for the setup file to be written</param>
		public SetupFile(string language)
		{
			this.Language = language;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SetupFile"/> class.
		/// </summary>
		/// <param name="language">the language for the setup file to be written</param>
		/// <param name="setup">setup element that has data for variables</param>
		public SetupFile(string language, Setup setup)
		{
			this.Language = language;
			this.Setup = setup;
		}

		/// <summary>
		/// Serializes the current instance to the specified XML writer.
		/// </summary>
		/// <param name="xmlWriter">XML writer.</param>
		/// <param name="versionInfo">Version info.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// Writes the XML declaration, so this writer must be at the start of a document.
			xmlWriter.WriteStartDocument();

			xmlWriter.WriteStartElement("SetupFile", "urn:schemas-rallaria-com:RCD:Setup");
			RcdSerialize.WriteAttribute(xmlWriter, "language", _language);
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

			//set the appropriate namespace and serialize
			_sourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:Setup"; 
			_sourceApplication.Serialize(xmlWriter, versionInfo);

			//set the appropriate namespace and serialize
			_setup.NameSpace = "urn:schemas-rallaria-com:RCD:Setup";
			_setup.Serialize(xmlWriter, versionInfo);

			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();
		}


		/// <summary>
		/// De-serializes the current instance of this class from xpathDocument.
		/// </summary>
		/// <param name="xpathNavigator">XPath navigator.</param>
		/// <param name="versionInfo">Version info.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Reading always starts from the document root, wherever the navigator was placed.
			xpathNavigator.MoveToRoot();
			xpathNavigator.MoveToFirstChild();
			// Skips leading non-element nodes, such as comments and processing instructions, to
			// reach the SetupFile element.
			while (xpathNavigator.NodeType != XPathNodeType.Element)
				xpathNavigator.MoveToNext();
			
			// The language is read straight in and skips the setter's audit, so it can be empty.
			_language = xpathNavigator.GetAttribute("language", "");

			if(xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						//De Serialize the element "SourceApplication"
						case "SourceApp":
						{
							SourceApplication sourceApplication = new SourceApplication();
							sourceApplication.DeSerialize(xpathNavigator, versionInfo);
							_sourceApplication = sourceApplication;

							break;
						}
						//De Serialize the element "Setup"
						case "Setup":
						{
							Setup setup = new Setup();
							setup.DeSerialize(xpathNavigator, versionInfo);
							_setup = setup;

							break;
						}
						default:
						{
							break;
						}
					}
				}while(xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}
		}

	}
	#endregion

    #region ImplementType

    [Serializable]
    public class ImplementType : StateNamedEntityReplication, ICustomSerializable, IValidate
    {
        private int _referenceId = -1;
		
		/// <summary>
		/// Used to store an index to a constant list of Implement Models
		/// </summary>
		public int ReferenceId
		{
			get { return _referenceId; }
			set { _referenceId = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImplementType"/> class.
		/// </summary>
		public ImplementType()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ImplementType"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="lastModified">The last modified.</param>
		/// <param name="sourceNode">The source node.</param>
		/// <param name="active">if set to <c>true</c> [active].</param>
		/// <param name="referenceId">The reference id.</param>
		public ImplementType(string name, DateTime lastModified, Guid sourceNode, bool active, int referenceId)
			: base(name, lastModified, sourceNode, active)
        {
            ReferenceId = referenceId;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ImplementType"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="erid">The erid.</param>
		/// <param name="lastModified">The last modified.</param>
		/// <param name="sourceNode">The source node.</param>
		/// <param name="active">if set to <c>true</c> [active].</param>
		/// <param name="referenceId">The reference id.</param>
		public ImplementType(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, int referenceId)
            : base(name, erid, lastModified, sourceNode, active)
        { 
            ReferenceId = referenceId;
        }
        
        #region ICustomSerializable Members

		/// <summary>
		/// Serializes the current instance to the specified XML writer.
		/// </summary>
		/// <param name="xmlWriter">XML writer.</param>
		/// <param name="versionInfo">Version info.</param>
        public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            //writing the element, "ImplementType"
            xmlWriter.WriteStartElement("ImplementType", "urn:schemas-rallaria-com:RCD:Setup");

            //serializing parent members
            base.Serialize(xmlWriter, versionInfo);

            //Start optional attribute, "refId"
            if (_referenceId != -1)
            {
                // Written only when it is not the -1 default, so -1 and a missing attribute both
                // read back as -1.
                RcdSerialize.WriteAttribute(xmlWriter, "refID", _referenceId.ToString(CultureInfo.InvariantCulture.NumberFormat));
            }
            //End optional attribute, "refId"

            xmlWriter.WriteEndElement();
        }

		/// <summary>
		/// De-serializes the current instance of this class from xpathDocument.
		/// </summary>
		/// <param name="xpathNavigator">XPath navigator.</param>
		/// <param name="versionInfo">Version info.</param>
        public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // De Serialize the parent class
            base.DeSerialize(xpathNavigator, versionInfo);

            //De Serialize the optional attribute "RefId"
            string strReferenceId = xpathNavigator.GetAttribute("refID", string.Empty);
            if (strReferenceId != string.Empty)
            {
                // Convert.ToInt32 uses the current culture while writing uses the invariant
                // culture; text that is not a number throws FormatException.
                _referenceId = Convert.ToInt32(strReferenceId);
            }
        }

        #endregion

        #region IValidate Members

        /// <summary>
        /// This method is used to validate the properties of the class against the schema
		/// as well as all requirements state in the documented XML schema
        /// Collects all validation messages in to Arraylist
        /// </summary>
		/// <returns></returns>
        public new ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();

            // fill the parent class's data to validation messages
            base.Validate(validationMessages);
            
            // return the validation messages Arraylist
            return validationMessages;
        }

        /// <summary>
        /// Verifies all required properties are set and required limits are not exceeded
        /// Collects all validation messages in to Arraylist
        /// </summary>
        /// <param name="validationMessages"></param>
        public void Validate(ArrayList validationMessages)
        {
            // Validate() already builds its own list, so this only appends its messages.
            validationMessages.AddRange(Validate());
        }

        #endregion
    }

    #endregion ImplementType

    #region Implement
    
	/// <summary>
	/// Represents an Implement element
	/// </summary>
	[Serializable]
	public class Implement : Equipment, ICustomSerializable, IValidate
    {
		private Guid _implementModelRef = Guid.Empty;
		private ImplementType _implementType;
		private ImplementDefinition _implementDefinition;
		private Setup _schemaParent;

		/// <summary>
		/// Gets or sets the type of the implement.
		/// <para>
		/// This property maps to the required 'ImplementType' element of type 'ImplementType' from namespace 'urn:schemas-rallaria-com:RCD:Setup'. 
		/// </para>
		/// </summary>
		/// <value>The type of the implement.</value>
		public ImplementType ImplementType
		{
			get{return _implementType;}
			set 
			{ 
				ParamUtils.AuditObjectNull("ImplementType", value);
				_implementType = value;
			}
		}

		/// <summary>
		/// Gets or sets the implement definition.
		/// <para>
		/// This property maps to the optional 'ImplementDefinition' element of type 'ImplementDefinition' from namespace 'urn:schemas-rallaria-com:RCD:Setup'. 
		/// </para>
		/// </summary>
		/// <value>The implement definition.</value>
		public ImplementDefinition ImplementDefinition
		{
			get{return _implementDefinition;}
			set{_implementDefinition = value;}
		}

		/// <summary>
		/// Gets or sets the implement model ERID.
		/// </summary>
		/// <value>The implement model ERID.</value>
		public Guid ImplementModelERID
		{
			get{return _implementModelRef;}
			set{_implementModelRef = value;}
		}

		/// <summary>
		/// Gets or sets the schema parent.
		/// </summary>
		/// <value>The schema parent.</value>
		public Setup SchemaParent
		{
			get{return _schemaParent;}
			set
			{
				ParamUtils.AuditObjectNull("SchemaParent", value);
				_schemaParent = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Implement"/> class.
		/// </summary>
		public Implement()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Implement"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="lastModified">The last modified.</param>
		/// <param name="sourceNode">The source node.</param>
		/// <param name="active">if set to <c>true</c> [active].</param>
		/// <param name="serialNumber">The serial number.</param>
		/// <param name="implementType">Type of the implement.</param>
		public Implement(string name, DateTime lastModified, Guid sourceNode, bool active, string serialNumber, ImplementType implementType)
			: base(name, lastModified, sourceNode, active, serialNumber)
		{
			this.ImplementType = implementType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Implement"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="erid">The erid.</param>
		/// <param name="lastModified">The last modified.</param>
		/// <param name="sourceNode">The source node.</param>
		/// <param name="active">if set to <c>true</c> [active].</param>
		/// <param name="serialNumber">The serial number.</param>
		/// <param name="implementType">Type of the implement.</param>
		public Implement(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, string serialNumber, ImplementType implementType)
			: base(name, erid, lastModified, sourceNode, active, serialNumber)
		{
			this.ImplementType = implementType;
		}

		#region ICustomSerializable Members
        
		/// <summary>
		/// Serializes the current instance to the specified XML writer.
		/// </summary>
		/// <param name="xmlWriter">XML writer.</param>
		/// <param name="versionInfo">Version info.</param>
		public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			//writing the element, "Implement"
			xmlWriter.WriteStartElement("Implement", "urn:schemas-rallaria-com:RCD:Setup");

			//serializing parent members
			base.Serialize(xmlWriter, versionInfo);

			//serializing an element ImplementType, but as an attribute using ref		
			RcdSerialize.WriteAttribute(xmlWriter, "implementTypeRef", ((EntityReplication)_implementType).Erid.ToString("B"));

			//Start optional attribute, "implementModelRef"
			if(_implementModelRef != Guid.Empty)
			{
				RcdSerialize.WriteAttribute(xmlWriter, "implementModelRef", _implementModelRef.ToString("B"));
			}
			//End optional attribute, "implementModelRef"			

			//Start optional child element, "ImplementDefinition"
			if(_implementDefinition != null)
			{
				_implementDefinition.Serialize(xmlWriter, versionInfo);
			}
			//End optional child element "ImplementDefinition"		

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// De-serializes the current instance of this class from xpathDocument.
		/// </summary>
		/// <param name="xpathNavigator">XPath navigator.</param>
		/// <param name="versionInfo">Version info.</param>
		public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// De Serialize the parent class
			base.DeSerialize(xpathNavigator, versionInfo);
			
			//the ImplementType is defined as an attribute with "ref"
			string strImplementTypeId = xpathNavigator.GetAttribute("implementTypeRef", string.Empty);
			// Throws when implementTypeRef is missing or not a GUID; the attribute is required.
			Guid implementTypeId = new Guid(strImplementTypeId);

			if(xpathNavigator.GetAttribute("implementModelRef", string.Empty) != string.Empty)
			{
				_implementModelRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("implementModelRef", string.Empty));
			}
			object target = null;

			// Looks first for an already registered ImplementType. If there is none, the type is
			// read from an element elsewhere in the document that has a matching erid, then
			// registered, so later implements that share it resolve through the first branch.
			if (!SchemaParent.ContainsReferenceData(implementTypeId, out target, typeof(ImplementType)))
			{
				//de serialize reference data fix for dealer data to handle situation where elements are not
				//in the xml			
				XPathNodeIterator xpni = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, strImplementTypeId));
				if (xpni != null) 
				{
					//if one (and only) is found, assume this is the correct one.
					xpni.MoveNext();
					// Compares erid without regard to case, because GUID text may differ in letter
					// case; only the first node the query returns is checked.
					if (string.Compare(xpni.Current.GetAttribute("erid", string.Empty), strImplementTypeId, true, CultureInfo.InvariantCulture) == 0)
					{
						ImplementType implementType = new ImplementType();
						implementType.DeSerialize(xpni.Current, versionInfo);
						_implementType = implementType;

						//adds implement type to list of implement types, if it isn't already there
						if (!SchemaParent.ImplementTypes.Contains(implementType))
							SchemaParent.ImplementTypes.Add(implementType);

						//registers the implement type as reference data
                        SchemaParent.AddReferenceData(implementType.Erid, implementType);
					}
				}
			}
			else
			{ 
				// Stays null when the registered object with that id is not an ImplementType;
				// Validate then reports ImplementTypeNull.
				_implementType = target as ImplementType; 
			}

			if(xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						//De Serialize the element "ImplementDefinition" if it exists
						case "ImplementDefinition":
						{
							ImplementDefinition implementDefinition = new ImplementDefinition();
							
							//use this implement as the schema parent because the definition
							//is not added to the setups list of implements
							implementDefinition.AlternateSchemaParent = this;

							implementDefinition.DeSerialize(xpathNavigator, versionInfo);
							_implementDefinition =implementDefinition;
							break;
						}
						default:
						{
							break;
						}
					}
				}while(xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}

		}

		#endregion

		#region IValidate Members

		/// <summary>       
		/// This method is used to validate the properties of the class against the schema
		/// as well as all requirements state in the documented XML schema
		/// Collects all validation messages in to Arraylist
		/// </summary>
		/// <returns></returns>
		public new ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();

            string className = this.GetType().Name;
            string assemblyQualifiedName = this.GetType().AssemblyQualifiedName;

            // fill the parent class's data to validation messages
            base.Validate(validationMessages);
            
            if (_implementType == null)
            {
                validationMessages.Add(new ValidationMessage(Severity.Error, className, assemblyQualifiedName, Strings.ImplementTypeNull));
            }

            // return the validation messages Arraylist
            return validationMessages;
        }

		/// <summary>
		/// Verifies all required properties are set and required limits are not exceeded
		/// Collects all validation messages in to Arraylist
		/// </summary>
		/// <param name="validationMessages">The validation messages.</param>
		public new void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(Validate());
        }

		#endregion
    }

    #endregion Implement 

    #region ProductMixComponentCollection 

	/// <summary>
	/// Represents a collection of ProductMixComponent instances.
	/// </summary>
	[Serializable]
	public class ProductMixComponentCollection 
        : IList, ICollection, IEnumerable, ICloneable
    {
        #region Fields

        private const int _defaultCapacity = 16;
        /// <summary>
        /// Slots at or past _count are kept null by Remove, RemoveRange and Clear.
        /// </summary>
        private ProductMixComponent[] _array;
        private int _count;
        private int _version;

        #endregion

        #region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProductMixComponentCollection"/> class.
		/// </summary>
		public ProductMixComponentCollection()
        {
            _array = new ProductMixComponent[_defaultCapacity];
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProductMixComponentCollection"/> class.
		/// </summary>
		/// <param name="capacity">The capacity.</param>
		public ProductMixComponentCollection(int capacity)
        {
            if (capacity < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "capacity", capacity, "Argument cannot be negative."));
            }

            _array = new ProductMixComponent[capacity];
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProductMixComponentCollection"/> class.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public ProductMixComponentCollection(ProductMixComponentCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            }

            // Starts with exactly the source's item count; AddRange then copies without growing
            // the array.
            _array = new ProductMixComponent[collection.Count];

            AddRange(collection);
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProductMixComponentCollection"/> class.
		/// </summary>
		/// <param name="array">The array.</param>
		public ProductMixComponentCollection(ProductMixComponent[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            _array = new ProductMixComponent[array.Length];

            AddRange(array);
        }

        #endregion

        #region Properties

		/// <summary>
		/// Gets the inner array.
		/// </summary>
		/// <value>The inner array.</value>
		protected virtual ProductMixComponent[] InnerArray
        {
            get {return _array;}
        }

        #endregion

        #region IList Members
		/// <summary>
		/// Gets or sets the capacity.
		/// </summary>
		/// <value>The capacity.</value>
		public virtual int Capacity
        {
            get {return _array.Length;}
            set
            {
                // An unchanged capacity returns early and keeps the same array.
                if (value==_array.Length) {return;}
                // Shrinking below Count would drop items, so it throws.
                if (value<_count)
                {
                    ExceptionManager.Throw(new ArgumentOutOfRangeException(
                        "Capacity",value,
                        "Value cannot be less than Count."));
                }

                // A capacity of zero is turned into the default capacity of 16, not an empty
                // array, so TrimToSize on an empty collection leaves 16 slots.
                if (value==0)
                {
                    _array = new ProductMixComponent[_defaultCapacity];
                    return;
                }

                // make a new array and copy into it
                ProductMixComponent[] newArray = new ProductMixComponent[value];
                Array.Copy(_array,newArray,_count);
                _array = newArray;
            }
        }
        
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public virtual int Count
        {
            get {return _count;}
        }

		/// <summary>
		/// Gets a value indicating whether this instance is fixed size.
		/// </summary>
		/// <value><c>true</c> if this instance is fixed size; otherwise, <c>false</c>.</value>
		public virtual bool IsFixedSize
        {
            get {return false;}
        }

		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
		public virtual bool IsReadOnly
        {
            get {return false;}
        }

		/// <summary>
		/// Gets a value indicating whether this instance is synchronized.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is synchronized; otherwise, <c>false</c>.
		/// </value>
		public virtual bool IsSynchronized
        {
            get {return false;}
        }


		/// <summary>
		/// Gets or sets the <see cref="ProductMixComponent"/> at the specified index.
		/// </summary>
		/// <value></value>
		public virtual ProductMixComponent this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // Every change bumps _version so any open Enumerator fails on its next step.
                _version++;
                _array[index]=value;
            }
        }
        object IList.this[int index]
        {
            get {return this[index];}
            // The "as" cast stores null for a value of the wrong type instead of throwing; Add,
            // Insert, Contains and IndexOf behave the same way.
            set {this[index]=(value as ProductMixComponent);}
        }
        
		/// <summary>
		/// Gets the <see cref="object"/> that can be used to synchronize access to the <see cref="ICollection"/>.
		/// </summary>
		/// <value></value>
		public virtual object SyncRoot
		{
			get {return this;}
		}
        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public virtual int Add (ProductMixComponent value)
        {
            if (_count == _array.Length)
            {
                EnsureCapacity(_count+1);
            }
            _version++;
            _array[_count] = value;
            // Returns the index of the new item, then advances _count.
            return _count++;
        }
		int IList.Add(object value)
		{
			return Add(value as ProductMixComponent);
		}

		/// <summary>
		/// Adds the range.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public virtual void AddRange(ProductMixComponentCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            }

            if (collection.Count == 0) {return;}

            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }

            _version++;
            // Copies straight from the source's backing array, using only its first Count slots.
            Array.Copy(collection.InnerArray,0,
                _array,_count,collection.Count);
            _count += collection.Count;
        }

		/// <summary>
		/// Adds the range.
		/// </summary>
		/// <param name="array">The array.</param>
		public virtual void AddRange(ProductMixComponent[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            if (array.Length == 0) {return;}

            if (_count + array.Length > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }

            _version++;
            Array.Copy(array,0,_array,_count,array.Length);
            _count += array.Length;
        }

		/// <summary>
		/// Searches the collection for the value using a binary search.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public virtual int BinarySearch (ProductMixComponent value)
        {
            // Array.BinarySearch gives a correct result only when the first _count items are
            // sorted; with no match it returns a negative number.
            return Array.BinarySearch(_array,0,_count,value);
        }

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public virtual void Clear()
        {
            if (_count == 0) {return;}
            _version++;
            Array.Clear(_array,0,_count);
            _count = 0;
        }

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
        public virtual object Clone()
        {
            // The new collection is sized exactly to _count. It shares the item references and
            // copies the version, so only the container is new.
            ProductMixComponentCollection newColl=
                new ProductMixComponentCollection(_count);
            Array.Copy(_array,0,newColl._array,0,_count);
            newColl._count = _count;
            newColl._version = _version;
            return newColl;
        }

		/// <summary>
		/// Gets a value indicating whether the <see cref="IList"/> contains a specific value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool Contains (ProductMixComponent value)
        {
            return (IndexOf(value) >= 0);
        }
		bool IList.Contains(object value)
		{
			return Contains(value as ProductMixComponent);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		public virtual void CopyTo (ProductMixComponent[] array)
        {
            CheckTargetArray(array,0);
            Array.Copy(_array,array,_count);
        }
        
		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		public virtual void CopyTo (ProductMixComponent[] array, int arrayIndex)
        {
            CheckTargetArray(array,arrayIndex);
            Array.Copy(_array,0,array,arrayIndex,_count);
        }
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
            CheckTargetArray(array,arrayIndex);
            Array.Copy(_array,0,array,arrayIndex,_count);
		}


		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns></returns>
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}


		/// <summary>
		/// Returns the index of the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public virtual int IndexOf (ProductMixComponent value)
        {
            return Array.IndexOf(_array,value,0,_count);
        }
		int IList.IndexOf(object value)
		{
			return IndexOf(value as ProductMixComponent);
		}

        /// <summary>
        /// Inserts the value at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        public virtual void Insert(int index, ProductMixComponent value)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument cannot be negative."));
            }
            // index may equal Count, which means append.
            if (index > _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument cannot exceed Count."));
            }

            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            _version++;
            // Shifts the tail up by one when inserting before the end; index == _count just
            // appends.
            if (index < _count)
            {
                Array.Copy(_array,index,_array,index + 1,
                    _count - index);
            }
            _array[index] = value;
            _count++;
        }
		void IList.Insert(int index, object value)
		{
			Insert(index, value as ProductMixComponent);
		}

		/// <summary>
		/// Removes the specified value.
		/// </summary>
        /// <param name="value">The value.</param>
        public virtual void Remove(ProductMixComponent value)
        {
            int index=IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }
		void IList.Remove(object value)
		{
			// A direct cast, unlike the other IList members, so a non-ProductMixComponent argument
			// throws InvalidCastException.
			Remove((ProductMixComponent)value);
		}
		
		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);

            _version++;
            // Decrements _count before the compare, so it becomes the index of the last live slot;
            // the shift moves the _count - index items after the removed one down by one. With 5
            // items and index 1: _count becomes 4 and 3 items shift.
            if (index < --_count)
            {
                Array.Copy(_array,index + 1,_array,index,
                    _count - index);
            }
            // Clears the old last slot so the array no longer holds a reference past Count; this
            // runs even when nothing was shifted.
            _array[_count] = null;
        }

		/// <summary>
		/// Removes the range.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="count">The count.</param>
		public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument cannot be negative."));
            }
            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "count",count,
                    "Argument cannot be negative."));
            }
            if (index + count>_count)
            {
                ExceptionManager.Throw(new ArgumentException(
                    "Arguments denote invalid range of elements."));
            }

            // The range is checked before this, so a zero count at an invalid index still throws.
            if (count == 0) {return;}

            _version++;
            // _count is lowered first, so _count - index is how many items after the removed range
            // move down. With 10 items, index 2 and count 3: _count becomes 7, and 5 items move
            // from 5 to 2.
            _count -= count;
            if (index < _count)
            {
                Array.Copy(_array,index + count,_array,index,
                    _count - index);
            }
            // Clears the freed tail slots, now at [_count, _count + count).
            Array.Clear(_array,_count,count);
        }

		/// <summary>
		/// Reverses this instance.
		/// </summary>
		public virtual void Reverse()
        {
            if (_count <= 1) {return;}
            _version++;
            Array.Reverse(_array,0,_count);
        }

		/// <summary>
		/// Reverses the elements in the specified range.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="count">The count.</param>
		public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument cannot be negative."));
            }
            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "count",count,
                    "Argument cannot be negative."));
            }

            if (index + count>_count)
            {
                ExceptionManager.Throw(new ArgumentException(
                    "Arguments denote invalid range of elements."));
            }

            // Nothing to reverse, so _version stays as it is and enumerators remain valid.
            if (count <= 1 || _count <= 1) {return;}

            _version++;
            Array.Reverse(_array,index,count);
        }

		/// <summary>
		/// Sorts this instance.
		/// </summary>
		public virtual void Sort()
        {
            if (_count<=1) {return;}
            _version++;
            Array.Sort(_array,0,_count);
        }

		/// <summary>
		/// Sorts the elements using the specified comparer.
		/// </summary>
		/// <param name="comparer">The comparer.</param>
		public virtual void Sort(IComparer comparer)
        {
            if (_count<=1) {return;}
            _version++;
            Array.Sort(_array,0,_count,comparer);
        }

		/// <summary>
		/// Sorts the elements in the specified range using the specified comparer.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="count">The count.</param>
		/// <param name="comparer">The comparer.</param>
		public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument cannot be negative."));
            }
            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "count",count,
                    "Argument cannot be negative."));
            }
            if (index + count>_count)
            {
                ExceptionManager.Throw(new ArgumentException(
                    "Arguments denote invalid range of elements."));
            }

            // Skips the sort and leaves _version alone when the range has at most one item.
            if (count <= 1 || _count <= 1) {return;}

            _version++;
            Array.Sort(_array,index,count,comparer);
        }

		/// <summary>
		/// Copies the elements to a new array.
		/// </summary>
		/// <returns></returns>
		public virtual ProductMixComponent[] ToArray()
        {
            ProductMixComponent[] array=new ProductMixComponent[_count];
            Array.Copy(_array,array,_count);
            return array;
        }

		/// <summary>
		/// Trims to size.
		/// </summary>
		public virtual void TrimToSize()
        {
            Capacity = _count;
        }
        #endregion

        #region Methods

		/// <summary>
		/// Gives the error the Enumerator raises when Current is read with no current item.
		/// </summary>
		private void CheckEnumIndex(int index)
        {
            if (index<0 || index >=_count)
            {
                ExceptionManager.Throw(new InvalidOperationException(
                    "Enumerator is not on a collection element."));
            }
        }

		private void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                ExceptionManager.Throw(new InvalidOperationException(
                    "Enumerator invalidated by modification to collection."));
            }
        }

        private void CheckTargetArray (Array array,int arrayIndex)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            if (array.Rank>1)
            {
                ExceptionManager.Throw(new ArgumentException(
                    "Argument cannot be multidimensional.","array"));
            }

            if (arrayIndex < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "arrayIndex",arrayIndex,
                    "Argument cannot be negative."));
            }

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                ExceptionManager.Throw(new ArgumentException(
                    "Argument must be less than array length.",
                    "arrayIndex"));
            }

            // The target must have at least Count free slots from arrayIndex onward.
            if (_count > array.Length - arrayIndex)
            {
                ExceptionManager.Throw(new ArgumentException(
                    "Argument section must be large enough for collection.",
                    "array"));
            }
        }

        private void EnsureCapacity (int minimum)
        {
            // The capacity doubles, or starts at the default of 16 when the array is empty; it is
            // raised to the minimum if that is larger. With length 16 and a minimum of 40,
            // doubling gives 32, so 40 is used.
            int newCapacity=_array.Length == 0 ? 
                _defaultCapacity : _array.Length * 2;
            if (newCapacity < minimum) {newCapacity = minimum;}
            // Goes through the Capacity setter, which copies the first _count items into the new
            // array.
            Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument cannot be negative."));
            }
            if (index >= _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(
                    "index",index,
                    "Argument must be less than Count."));
            }
        }
        #endregion

        #region Type: Enumerator
        /// <summary>
        /// Walks the collection by index and fails with InvalidOperationException once the
        /// collection changes after the enumerator is created.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly ProductMixComponentCollection _collection;
            private readonly int _version;
            private int _index;

            internal Enumerator (ProductMixComponentCollection collection)
            {
                _collection = collection;
                // Takes a snapshot of the version at creation; any later Add, Remove, Sort or set
                // invalidates this enumerator.
                _version = collection._version;
                _index = -1;
            }

            public ProductMixComponent Current
            {
                get
                {
                    // Checks the position before the version, so Current before MoveNext, or after
                    // the end, reports "not on a collection element".
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    return _collection[_index];
                }
            }
            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // Incrementing past the end keeps _index at or above Count, so later calls to
                // Current keep throwing.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
        #endregion

    }
	#endregion
}
