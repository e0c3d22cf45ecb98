/*
 * Holds a machine model of a setup and converts it to and from a MachineModel XML element.
 * DeSerialize reads the model id and then resolves the machineTypeRef attribute to a MachineType.
 * It first looks in the owning Setup's reference data; otherwise it finds the element with that
 * erid elsewhere in the document, reads it and registers it with the Setup. It then reads the
 * machine definition and function type choices from the child elements, and Serialize writes the
 * type reference, the id and the same children back.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Summary description for MachineModel.
    /// </summary>
    public class MachineModel : NamedEntityReplication, ICustomSerializable, IValidate
    {
        #region Constructors

        public MachineModel()
        {
        }

        public MachineModel(string name, DateTime lastModified, Guid sourceNode)
            : base(name, lastModified, sourceNode)
        {
        }

        public MachineModel(string name, Guid erid, DateTime lastModified, Guid sourceNode)
            : base(name, erid, lastModified, sourceNode)
        {
        }

		#endregion

		#region Public Properties

        private MachineDefinition _machineDefinition;
		public MachineDefinition MachineDefinition
		{
            get{return _machineDefinition;}
            set{_machineDefinition = value;}
        }
        private int _machineModelId;
        public int MachineModelID
		{
            get{return _machineModelId;}
            set{_machineModelId = value;}
        }


        private MachineType _machineType;
        public MachineType MachineType
        {
            get { return _machineType; }
            set { _machineType = value; }
        }


        private FunctionTypeChoiceCollection _functionTypeCollection = new FunctionTypeChoiceCollection();
        public FunctionTypeChoiceCollection FunctionTypeChoiceCollection
        {
            get { return _functionTypeCollection; }
        }

		
        /// <summary>
        /// The owning setup acts as the store of reference objects that have already been read.
        /// DeSerialize dereferences it, so it must be set beforehand.
        /// </summary>
        private Setup _schemaParent;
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

        #region DeSerialize

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            // This attribute is required: an absent attribute gives an empty string, which
            // XmlConvert.ToInt32 rejects with FormatException.
            _machineModelId = XmlConvert.ToInt32(xpathNavigator.GetAttribute("machineModelId", string.Empty));
            string machineTypeErid = xpathNavigator.GetAttribute("machineTypeRef", string.Empty);
            if (machineTypeErid != null)
            {
                // The Guid constructor accepts the braced "B" form that Serialize writes, and
                // throws FormatException on an empty or malformed string.
                Guid machineTypeRef = new Guid(machineTypeErid);
                object referenceData;
                // The Setup's reference data is checked first, so a machine type that is already
                // registered is reused instead of read again.
                if (!SchemaParent.ContainsReferenceData(machineTypeRef, out referenceData, typeof(MachineType)))
                {
                    XPathNodeIterator matchingNodesIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, machineTypeErid));
                    if (matchingNodesIterator != null)
                    {
                        matchingNodesIterator.MoveNext();
                        // The found node's erid is compared ignoring case, so a reference in
                        // upper-case hex still matches an erid written in lower case, as
                        // Guid.ToString produces.
                        if (string.Compare(matchingNodesIterator.Current.GetAttribute("erid", string.Empty), machineTypeErid, true, CultureInfo.InvariantCulture) == 0)
                        {
                            MachineType machineType = new MachineType();
                            machineType.SchemaParent = SchemaParent;
                            machineType.DeSerialize(matchingNodesIterator.Current, versionInfo);
                            _machineType = machineType;
                            // The type is added to the Setup's list only when not already present,
                            // then registered under its erid so the next model that references it
                            // takes the cached branch.
                            if (!SchemaParent.MachineTypes.Contains(machineType))
                            {
                                SchemaParent.MachineTypes.Add(machineType);
                            }
                            SchemaParent.AddReferenceData(machineType.Erid, machineType);
                        }
                    }
                }
                else
                {
                    // The as cast yields null if the cached object is not a MachineType.
                    _machineType = referenceData as MachineType;
                }
            }

            // Only MachineDefinition and dtFunctionTypeChoice children are read. A second
            // MachineDefinition replaces the first, while function type choices accumulate, and
            // the navigator returns to the MachineModel element afterwards.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "MachineDefinition":
                            MachineDefinition machineDefinition = new MachineDefinition();
                            machineDefinition.SchemaParent = this;
                            machineDefinition.DeSerialize(xpathNavigator, versionInfo);
                            _machineDefinition = machineDefinition;
                            break;
                        case "dtFunctionTypeChoice":
                            FunctionTypeChoice functionTypeChoice = new FunctionTypeChoice();
                            functionTypeChoice.SchemaParent = this;
                            functionTypeChoice.DeSerialize(xpathNavigator, versionInfo);
                            FunctionTypeChoiceCollection.Add(functionTypeChoice);
                            break;

                    }
                } while (xpathNavigator.MoveToNext());
                xpathNavigator.MoveToParent();
            }
        }
        #endregion
        #region Serialize
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("MachineModel", Strings.SetupNamespaceUri);
            base.Serialize(xmlWriter, versionInfo);
            // _machineType is dereferenced here, so a model needs a machine type before it is
            // written. The erid is written in braced "B" form, which DeSerialize parses back.
            RcdSerialize.WriteAttribute(xmlWriter, "machineTypeRef", _machineType.Erid.ToString("B"));
            RcdSerialize.WriteAttribute(xmlWriter, "machineModelId", _machineModelId.ToString(CultureInfo.InvariantCulture));
            // The machine definition is optional and is left out of the output when unset.
            if (_machineDefinition != null)
            {
                _machineDefinition.Serialize(xmlWriter, versionInfo);
            }
            foreach (FunctionTypeChoice functionType in FunctionTypeChoiceCollection)
            {
                functionType.Serialize(xmlWriter, versionInfo);
            }
            xmlWriter.WriteEndElement();
        }
        #endregion

        #region Validate

        public ArrayList Validate()
        {
            return null;
        }

        public void Validate(ArrayList validationMessages)
        {
        }


        #endregion
        #endregion
    }
}
