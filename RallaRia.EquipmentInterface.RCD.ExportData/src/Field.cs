/*
 * Maps a field land unit, with an active flag and an optional owning Farm, to and from RCD setup
 * XML and reports validation messages. Serialization writes the field's own attributes and then
 * lets LandUnit write the rest. Deserialization resolves farmRef to a Farm, either from the schema
 * parent's reference data or by locating and reading the referenced Farm element, and registers a
 * newly read Farm there. The farm link is kept by erid in the XML, so Farm.Erid must be set when
 * it is written.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Globalization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    [Serializable]
    public class Field : LandUnit, ICustomSerializable, IValidate
    {
        /// <summary>
        /// Written out only as the farm's erid. It is null when the XML has no farmRef or the
        /// reference could not be resolved.
        /// </summary>
        private Farm _farm;

        #region Properties
        private bool _active = true;
        public bool Active
        {
            get { return this._active; }
            set { this._active = value; }
        }

        public Farm Farm
        {
            get { return this._farm; }
            set { this._farm = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The default area is zero acres under the representation name "vrReportedFieldArea".
        /// </summary>
        public Field() : base(new VariableNumber("vrReportedFieldArea", 
            new BaseNumber(0, UnitSystemManager.Instance.UnitOfMeasures["ac"]))) { }

        public Field(VariableNumber area, bool active) : base(area)
        {
            this.Active = active;
        }

        public Field(string name, DateTime lastModified, System.Guid sourceNode, VariableNumber area, bool active)
            : base(name, lastModified, sourceNode, area)
        {
            this.Active = active;
        }

        public Field(string name, System.Guid erid, DateTime lastModified, System.Guid sourceNode,
            VariableNumber area, bool active) : base(name, erid, lastModified, sourceNode, area)
        {
            this.Active = active;
        }

        public Field(string name, System.Guid erid, DateTime lastModified, System.Guid sourceNode, 
            VariableNumber area, bool active, Farm farm) : base(name, erid, lastModified, sourceNode, area)
        {
            this.Active = active;
            this.Farm = farm;
        }
        #endregion

        #region ICustomSerializable Members
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("Field", RcdConstants.SetupXmlNamespace);
            // Lower-casing turns Boolean.ToString into "true" or "false", the form
            // XmlConvert.ToBoolean reads back in DeSerialize.
            RcdSerialize.WriteAttribute(xmlWriter, "active", this._active.ToString().ToLower());
            if(this._farm != null)
            {
                // The "B" format writes the Guid in braces, which the Guid string constructor
                // accepts when reading.
                RcdSerialize.WriteAttribute(xmlWriter, "farmRef", this._farm.Erid.ToString("B"));
            }
            base.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // GetAttribute returns an empty string when the attribute is absent, which
            // XmlConvert.ToBoolean rejects, so "active" must be present.
            this._active = XmlConvert.ToBoolean(xpathNavigator.GetAttribute("active", string.Empty));
            String farmRef = xpathNavigator.GetAttribute("farmRef", string.Empty);
            if (farmRef != String.Empty)
            {
                Guid farmId = new Guid(farmRef);
                object o;
                // An already registered Farm with this erid is reused, so several fields that
                // point at one farm share a single object.
                if(this.SchemaParent.ContainsReferenceData(farmId, out o, typeof(Farm)) == false)
                {
                    XPathNodeIterator nodes;
                    // Locates the element for the erid using the Strings.EridXPathQuery template.
                    // Only the first match is used, and a null result leaves _farm unset.
                    if((nodes = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, 
                        Strings.EridXPathQuery, farmRef))) != null)
                    {
                        nodes.MoveNext();
                        // The erid comparison ignores case, so differences in hex digit case do
                        // not stop the match.
                        if(String.Compare(nodes.Current.GetAttribute("erid", String.Empty), farmRef, true,
                            CultureInfo.InvariantCulture) == 0)
                        {
                            Farm farm = new Farm();
                            farm.DeSerialize(nodes.Current, versionInfo);
                            this._farm = farm;
                            // Contains on the Farms list decides whether a farm is already there,
                            // so a Farm equal to one already listed is not added twice.
                            if(this.SchemaParent.Farms.Contains(farm) == false)
                            {
                                this.SchemaParent.Farms.Add(farm);
                            }
                            // Registering the farm lets later fields with the same farmRef take
                            // the reuse path above.
                            this.SchemaParent.AddReferenceData(farm.Erid, farm);
                        }
                    }
                }
                else
                {
                    this._farm = o as Farm;
                }
            }
            // The base part is read last, after the farm link.
            base.DeSerialize(xpathNavigator, versionInfo);
        }

        /// <summary>
        /// Collects the base class's messages first. A missing farm adds only a warning, not an
        /// error.
        /// </summary>
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            string className = this.GetType().Name;
            string assemblyName = this.GetType().AssemblyQualifiedName;
            base.Validate(validationMessages);
            if(this.Farm == null)
            {
                validationMessages.Add(new ValidationMessage(Severity.Warning, className, assemblyName,
                    Strings.FarmNull));
            }
            return validationMessages;
        }

        /// <summary>
        /// Appends to the caller's list the messages built by the parameterless overload.
        /// </summary>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }
        #endregion
    }
}
