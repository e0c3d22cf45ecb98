/*
 * Defines data classes for RCD setup export that write themselves to XML through an XmlWriter and
 * read themselves back from an XPathNavigator placed on their element, using RcdSerialize helpers
 * for attributes and values. Brand and FlagType add little to their base class; Brand adds only an
 * optional numeric refID. OperationalInfo holds one value of three allowed kinds, and
 * ImplementModel points to an ImplementType. Both resolve erid references by checking a reference
 * cache reached through their SchemaParent chain, then searching the document with an XPath query
 * and caching what they deserialize. Validate methods gather ValidationMessage objects in an
 * ArrayList instead of throwing.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Collections;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Represents a RCD Brand schema element.
	/// </summary>
	[Serializable()]
	public class Brand : StateNamedEntityReplication, ICustomSerializable, IValidate
    {
        #region Members
        /// <summary>
        /// -1 means "no reference id". Serialize then omits refID, and DeSerialize leaves the field
        /// unchanged when the attribute is missing or empty, so a reused instance keeps its earlier
        /// value.
        /// </summary>
        private int _referenceId = -1;
        #endregion

        #region Constructors
        public Brand() { }

        public Brand(string name,
                DateTime lastModified,
                Guid sourceNode,
                bool active,
                int referenceId)
            : base(name, lastModified, sourceNode,active)
        {
            ReferenceId = referenceId;
        }

        public Brand(
            string name,
            Guid erid,
            DateTime lastModified,
            Guid sourceNode,
            bool active,
            int referenceId)
            : base(name, erid, lastModified, sourceNode,active)
        {
            ReferenceId = referenceId;
        }
        #endregion

        #region ICustomSerializable Members
        /// <summary>
        /// Serializes a class instance to RCD xml format
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="versionInfo"></param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
            // The Brand element is opened before base.Serialize, so the base output and the refID
            // attribute land inside it; the WriteEndElement at the end closes it.
            xmlWriter.WriteStartElement(Strings.Setup.E_Brand, Strings.URN_RCD_Setup);

            base.Serialize(xmlWriter, versionInfo);

            if (_referenceId != -1)
            {
                RcdSerialize.WriteAttribute(
                        xmlWriter,
                        Strings.Setup.A_refID,
                        _referenceId.ToString(
                                CultureInfo.InvariantCulture.NumberFormat));
            }
			xmlWriter.WriteEndElement(); // Brand
        }

        /// <summary>
        /// Serializes a class instance from RCD xml format
        /// </summary>
        /// <param name="xpathNavigator"></param>
        /// <param name="versionInfo"></param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);
            string referenceIdAsString = xpathNavigator.GetAttribute(Strings.Setup.A_refID, String.Empty);
            if (referenceIdAsString != String.Empty)
            {
                // Convert.ToInt32 parses with the current culture and throws on text that is not a
                // whole number in Int32 range; a stored "-1" reads back as "absent".
                _referenceId = Convert.ToInt32(referenceIdAsString);
            }
        }

        /// <summary>
        /// Checks to see if the current object state is valid.  This call does not check
        /// any of the objects collections.
        /// </summary>
        /// <returns>ArrayList of ValidationMessage objects</returns>
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            // Calls the base overload directly. Calling Validate(ArrayList) here would recurse,
            // because that overload calls this method.
            base.Validate(validationMessages);
            return validationMessages;
        }

        /// <summary>
		/// A method to check to see if the current object state is valid.  This call does not check
		/// any of the objects collections.
		/// </summary>
		/// <param name="validationMessages">ArrayList of ValidationMessge objects</param>
		public void Validate(ArrayList validationMessages)
		{
			// Appends this object's messages, built in a fresh list by Validate(), to the caller's
			// list.
			validationMessages.AddRange(Validate());
		}

		#endregion

        public int ReferenceId
        {
            get { return _referenceId; }
            set { _referenceId = value; }
        }
    }

	/// <summary>
	/// Wraps one value, the DataElement inherited from UnionType. The attributes name
	/// VariableNumber, UserDefinedTypeInstance and DefinedTypeValue as its allowed kinds, and the
	/// type decides which child Serialize writes under OperationalValue.
	/// </summary>
	[Serializable()]
	[UnionTypeAllowed(typeof(VariableNumber))]
	[UnionTypeAllowed(typeof(UserDefinedTypeInstance))]
    [UnionTypeAllowed(typeof(DefinedTypeValue))]
    public class OperationalInfo : UnionType, ICustomSerializable
    {
        /// <summary>
        /// Must be set before DeSerialize meets a UserDefinedTypeInstanceRef, because the lookup
        /// goes three SchemaParent steps up from here to reach the reference cache.
        /// </summary>
        private Operation _schemaParent = null;

        #region Properties

        public Operation SchemaParent
		{
			get{ return _schemaParent;}
			set
			{
				ParamUtils.AuditObjectNull("SchemaParent",value);
				_schemaParent = value;
			}
		}
		#endregion

		#region Constructors
		public OperationalInfo() {}
		public OperationalInfo(object dataElement) : base(dataElement){}
		#endregion

		#region ICustomSerializable Members
        public void Serialize(XmlWriter xmlWriter,VersionInfo versionInfo)
		{
			// <OperationalValue>
			xmlWriter.WriteStartElement(Strings.Setup.E_OperationalValue, Strings.URN_RCD_Setup);

            // The first matching type wins; a null DataElement, or one of another kind, gives an
            // empty OperationalValue element.
            if (this.DataElement is VariableNumber)
            {
                VariableNumber vr = this.DataElement as VariableNumber;
                // <VariableRepresentation>
                xmlWriter.WriteStartElement(string.Concat("rep", ":", Strings.Representation.E_VariableRepresentationValue), Strings.URN_RCD_Setup);
                // value, sourceUOM, variableRepresentation

                RcdSerialize.WriteAttribute(xmlWriter, Strings.Representation.A_value, vr.SourceValue.ToString (CultureInfo.InvariantCulture.NumberFormat));

                RcdSerialize.WriteAttribute(xmlWriter,
                    Strings.Representation.A_sourceUOM,
                    vr.SourceUnitOfMeasure.DomainID);

                RcdSerialize.WriteAttribute(xmlWriter,
                    Strings.Representation.A_variableRepresentation,
                    vr.Representation.DomainID);

                // </VariableRepresentation>
                xmlWriter.WriteEndElement();
            }
            else if (this.DataElement is DefinedTypeValue)
            {
                DefinedTypeValue dt = this.DataElement as DefinedTypeValue;

                // <DefinedTypeRepresentationValue>
                xmlWriter.WriteStartElement(string.Concat("rep", ":", Strings.Representation.E_DefinedTypeRepresentationValue), Strings.URN_RCD_Setup);

                // value, definedTypeRepresentation
                RcdSerialize.WriteAttribute(xmlWriter,
                    Strings.Representation.A_value,
                    ((Representation)dt.EnumerationMember).DomainID);

                RcdSerialize.WriteAttribute(xmlWriter,
                    Strings.Representation.A_definedTypeRepresentation,
                    dt.Representation.DomainID);

                // </DefinedTypeRepresentationValue>
                xmlWriter.WriteEndElement();
            }
            else if (this.DataElement is UserDefinedTypeInstance)
            {
                UserDefinedTypeInstance userDefinedTypeInstance = this.DataElement as UserDefinedTypeInstance;

                // <UserDefinedTypeInstanceRef>
                xmlWriter.WriteStartElement(Strings.Setup.E_UserDefinedTypeInstanceRef, Strings.URN_RCD_Setup);

                // eridRef
                RcdSerialize.WriteAttribute(xmlWriter,
                    Strings.Setup.A_eridRef,
                    ((EntityReplication)userDefinedTypeInstance).Erid.ToString("B"));

                // </UserDefinedTypeInstanceRef>
                xmlWriter.WriteEndElement();
            }

			// </OperationalValue>
			xmlWriter.WriteEndElement();
		}

        public void DeSerialize(XPathNavigator xpathNavigator,VersionInfo versionInfo)
		{
			// <OperationalValue>
            if (xpathNavigator.MoveToFirstChild())
            {
                // Walks every child of OperationalValue. Each recognized child replaces
                // DataElement, so if several appear the last wins, and unrecognized children are
                // skipped.
                do
                {
                    // The prefixed name, as Serialize writes it (rep:...).
                    switch (xpathNavigator.Name)
                    {
                        case "rep" + ":" +
                            Strings.Representation.E_VariableRepresentationValue:
                            {
                                // <VariableRepresentation>
                                VariableNumber vr = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                                this.DataElement = vr;
                                break; // </VariableRepresentation>
                            }
                        case "rep" + ":" +
                            Strings.Representation.E_DefinedTypeRepresentationValue:
                            {
                                // <DefinedTypeRepresentation>
                                DefinedTypeValue dt = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                                this.DataElement = dt;
                                break; 
                            }
                        case Strings.Setup.E_UserDefinedTypeInstanceRef:
                            {
                                // <UserDefinedTypeInstanceRef>
                                this.DataElement = FindUserDefinedTypeInstance(xpathNavigator,versionInfo);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                } while (xpathNavigator.MoveToNext());

                // Moves the navigator back to OperationalValue so the caller goes on from where it
                // started; with no children the navigator never moved.
                xpathNavigator.MoveToParent();
            }
            // </OperationalValue>
		}
        #endregion

        /// <summary>
        /// Resolves a UserDefinedTypeInstanceRef. The Guid constructor throws FormatException on
        /// malformed erid text. A cache hit is returned as is; on a miss the document is queried by
        /// erid, and the first hit is deserialized only if its erid attribute matches. That object
        /// is then cached so later references share it. Returns null when nothing matches.
        /// </summary>
        private UserDefinedTypeInstance FindUserDefinedTypeInstance(
            XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            UserDefinedTypeInstance userDefinedTypeInstance = null;
            string userDefinedTypeInstanceErid = xpathNavigator.GetAttribute(Strings.Setup.A_eridRef,String.Empty);
            Guid referencedErid = new Guid(userDefinedTypeInstanceErid);
            object referencedObject;

            if (!SchemaParent.SchemaParent.SchemaParent.ContainsReferenceData(referencedErid, out referencedObject , typeof(UserDefinedTypeInstance)))
            {

                XPathNodeIterator userDefinedTypeInstanceIterator = RcdSerialize.NavigateTo(xpathNavigator,
                    string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, userDefinedTypeInstanceErid));

                if (userDefinedTypeInstanceIterator != null)
                {
                    // move to the first and only UserDefinedTypeInstance.
                    userDefinedTypeInstanceIterator.MoveNext();

                    // Case-insensitive comparison with the invariant culture, so hex digits in
                    // either case match.
                    if (String.Compare(userDefinedTypeInstanceIterator.Current.GetAttribute("erid",String.Empty),
                        userDefinedTypeInstanceErid, true
                        , CultureInfo.InvariantCulture) == 0)
                    {
                        userDefinedTypeInstance = new UserDefinedTypeInstance();
                        userDefinedTypeInstance.DeSerialize(userDefinedTypeInstanceIterator.Current, versionInfo);

                        // Cached under the deserialized object's own Erid.
                        SchemaParent.SchemaParent.SchemaParent.AddReferenceData(userDefinedTypeInstance.Erid,userDefinedTypeInstance);
                    }
                }
            }
            else userDefinedTypeInstance = referencedObject as UserDefinedTypeInstance;
            return userDefinedTypeInstance;
        }
    }

    /// <summary>
    /// Links a model to its ImplementType by erid and may carry one ImplementDefinition child. Its
    /// SchemaParent, a Setup, supplies the reference cache and the ImplementTypes list.
    /// </summary>
    public class ImplementModel : NamedEntityReplication, ICustomSerializable, IValidate
    {
        #region Members
        private ImplementDefinition _implementDefinition;
        /// <summary>
        /// Read from XML as an unsigned 16-bit number, so 0..65535; Validate reports 0.
        /// </summary>
        private int _implementModelId;
        private ImplementType _implementType;
        private Setup _schemaParent = null;
        #endregion

        #region Constructors
        public ImplementModel(): base() {}
        public ImplementModel(string name,
            DateTime lastModified,
            Guid sourceNode) : base(name, lastModified, sourceNode) {}

        public ImplementModel(string name,
            Guid erid,
            DateTime lastModified,
            Guid sourceNode) : base(name,erid,lastModified,sourceNode) {}
        #endregion

        #region Properties
        public ImplementDefinition ImplementDefinition
        {
            get { return _implementDefinition; }
            set { _implementDefinition = value; }
        }

        public int ImplementModelId
        {
            get { return _implementModelId; }
            set { _implementModelId = value; }
        }

        public ImplementType ImplementType
        {
            get { return _implementType; }
            set { _implementType = value; }
        }

        public Setup SchemaParent
        {
            get { return _schemaParent; }
            set
            {
                ParamUtils.AuditObjectNull("SchemaParent", value);
                _schemaParent = value;
            }
        }
        #endregion

        #region ICustomSerializable Members
        public void DeSerialize(XPathNavigator xpathNavigator,VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            string valueId = xpathNavigator.GetAttribute(Strings.Setup.A_implementModelId,
                                                    string.Empty);
            // XmlConvert.ToUInt16 throws on a missing attribute (empty string), a negative or
            // non-numeric value, or one above 65535, so this attribute is required.
            _implementModelId = XmlConvert.ToUInt16(valueId);

            string eridRef = xpathNavigator.GetAttribute(Strings.Setup.A_implementTypeRef,
                String.Empty);

            // First see if we've already found the entity that is being referenced here.
            if (eridRef != string.Empty)
            {
                // A missing implementTypeRef leaves _implementType as it was; if that is null,
                // Validate reports it.
                Guid implementTypeErid = new Guid(eridRef);
                object referencedObj;
                if (!SchemaParent.ContainsReferenceData(implementTypeErid, out referencedObj,
                    typeof(ImplementType)))
                {
                    // On a cache miss the document is searched by erid. A matching ImplementType
                    // is deserialized, added to the Setup's ImplementTypes unless already there,
                    // and cached so later models with the same reference share it.
                    XPathNodeIterator implementTypeIterator =
                        RcdSerialize.NavigateTo(xpathNavigator, string.Format(
                        CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridRef));

                    if (implementTypeIterator != null)
                    {
                        // move to the first and only ImplementType.
                        implementTypeIterator.MoveNext();

                        if (String.Compare(implementTypeIterator.Current.GetAttribute(
                            "erid",
                            String.Empty), eridRef, true, CultureInfo.InvariantCulture) == 0)
                        {
                            ImplementType implementTypeObj = new ImplementType();
                            implementTypeObj.DeSerialize(implementTypeIterator.Current, versionInfo);
                            _implementType = implementTypeObj;

                            if (!SchemaParent.ImplementTypes.Contains(implementTypeObj))
                            {
                                SchemaParent.ImplementTypes.Add(implementTypeObj);
                            }

                            SchemaParent.AddReferenceData(implementTypeObj.Erid, implementTypeObj);

                        }
                    }
                }
                else
                {
                    _implementType = referencedObj as ImplementType;
                }
            }

            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Matches by LocalName, so the element's prefix does not matter here, unlike
                    // OperationalInfo, which matches the prefixed Name.
                    switch (xpathNavigator.LocalName)
                    {
                        case Strings.Setup.E_ImplementDefinition: // The implement definition.
                            {
                                ImplementDefinition implementDefinitionObj = new ImplementDefinition();
                                // SchemaParent is set before DeSerialize so the definition can
                                // reach this model while it reads.
                                implementDefinitionObj.SchemaParent = this;

                                implementDefinitionObj.DeSerialize(xpathNavigator, versionInfo);

                                _implementDefinition = implementDefinitionObj;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                while (xpathNavigator.MoveToNext());
                xpathNavigator.MoveToParent();
            }
        }

        public void Serialize(XmlWriter xmlWriter,VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement(Strings.Setup.E_ImplementModel, Strings.URN_RCD_Setup);

            base.Serialize(xmlWriter, versionInfo);

            // Needs _implementType to be set, since its Erid is read here. These attributes are
            // written before the ImplementDefinition child because XmlWriter requires attributes
            // to come before child content.
            RcdSerialize.WriteAttribute(xmlWriter,
                Strings.Setup.A_implementTypeRef,
                _implementType.Erid.ToString("B"));

            RcdSerialize.WriteAttribute(xmlWriter,
                Strings.Setup.A_implementModelId,
                _implementModelId.ToString(CultureInfo.InvariantCulture.NumberFormat));

            if (_implementDefinition != null)
            {
                _implementDefinition.Serialize(xmlWriter, versionInfo);
            }

            xmlWriter.WriteEndElement();
        }
        #endregion

        #region IValidate Members

        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();

            // Runtime type names, so a subclass reports messages under its own name.
            string elementName = this.GetType().Name;
            string objectDescriptor = this.GetType().AssemblyQualifiedName;

            base.Validate(validationMessages);

            if (ImplementType == null)
            {
                validationMessages.Add(new ValidationMessage(Severity.Error, elementName, objectDescriptor, Strings.ImplementTypeNull));
            }

            // 0 is rejected; DeSerialize produces it from an attribute value of "0", and it is
            // also the field's default.
            if (ImplementModelId == 0)
            {
                validationMessages.Add(new ValidationMessage(Severity.Error, elementName, objectDescriptor, Strings.InvalidImplementModelId));
            }

            return validationMessages;
        }

        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(Validate());
        }
        #endregion
    }

    /// <summary>
    /// Adds no fields of its own. Serialize and DeSerialize pass straight to the base class, so
    /// unlike Brand no element is opened here.
    /// </summary>
    [Serializable()]
    public class FlagType : StateNamedEntityReplication, ICustomSerializable, IValidate
    {
        #region Constructors
        public FlagType() { }

        public FlagType(string name,
                DateTime lastModified,
                Guid sourceNode,bool active)
            : base(name, lastModified, sourceNode,active)
        { }

        public FlagType(
            string name,
            Guid erid,
            DateTime lastModified,
            Guid sourceNode, bool active)
            : base(name, erid, lastModified, sourceNode,active)
        { }
        #endregion

        #region ICustomSerializable Members
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            base.Serialize(xmlWriter, versionInfo);
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);
        }

        /// <summary>
        /// Checks to see if the current object state is valid.  This call does not check
        /// any of the objects collections.
        /// </summary>
        /// <returns>ArrayList of ValidationMessage objects</returns>
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            // As in Brand, the base overload is called directly so this does not recurse through
            // Validate(ArrayList).
            base.Validate(validationMessages);
            return validationMessages;
        }

        /// <summary>
        /// A method to check to see if the current object state is valid.  This call does not check
        /// any of the object's collections.
        /// </summary>
        /// <param name="validationMessages">ArrayList of ValidationMessge objects</param>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(Validate());
        }
        #endregion

    }

}
