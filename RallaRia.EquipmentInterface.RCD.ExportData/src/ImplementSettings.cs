/*
 * Groups an implement's width, track spacing, offsets and an optional physical width, and moves
 * them to and from an ImplementSettings element in setup XML. Reading walks the element's children
 * by local name and hands each one to its own type's DeSerialize or to RcdSerialize.ReadVRElement.
 * Writing emits whichever parts are set, and validation makes the first three required while the
 * physical width is optional but checked.
 */
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Globalization;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    #region ImplementSettings
    /// <summary>
    /// Each part may be null after construction or reading. Serialize skips null parts, while
    /// Validate reports the required ones as errors.
    /// </summary>
    public class ImplementSettings : ICustomSerializable, IValidate
    {
        private ImplementOffsets _implementOffsets;
        private ImplementWidth _implementWidth;
        private VariableNumber _physicalImplementWidth;
        private TrackSpacing _trackSpacing;
        private ImplementDefinition _schemaParent;

        public ImplementOffsets ImplementOffsets
        {
            get { return this._implementOffsets; }
            set { this._implementOffsets = value; }
        }

        public ImplementWidth ImplementWidth
        {
            get { return this._implementWidth; }
            set { this._implementWidth = value; }
        }

        public VariableNumber PhysicalImplementWidth
        {
            get { return this._physicalImplementWidth; }
            set { this._physicalImplementWidth = value; }
        }

        public TrackSpacing TrackSpacing
        {
            get { return this._trackSpacing; }
            set { this._trackSpacing = value; }
        }

        public ImplementDefinition SchemaParent
        {
            get { return this._schemaParent; }
            set { this._schemaParent = value; }
        }

        public ImplementSettings() { }

        public ImplementSettings(ImplementOffsets implementOffsets,
                                 ImplementWidth implementWidth,
                                 VariableNumber physicalImplementWidth,
                                 TrackSpacing trackSpacing)
        {
            this._implementOffsets = implementOffsets;
            this._implementWidth = implementWidth;
            this._physicalImplementWidth = physicalImplementWidth;
            this._trackSpacing = trackSpacing;
        }

        #region ICustomSerializable Members
        /// <summary>
        /// Expects the navigator on the ImplementSettings element. Child order does not matter,
        /// names not in the switch are skipped, and a repeated child overwrites the earlier value.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Matching uses the local name only, so the child's namespace prefix has no
                    // effect.
                    switch (xpathNavigator.LocalName)
                    {
                        case "ImplementWidth":
                            {
                                // The local variable has the same name as the field, so the
                                // assignment below must use this. to store the result in the
                                // field.
                                ImplementWidth _implementWidth = new ImplementWidth();
                                _implementWidth.DeSerialize(xpathNavigator, versionInfo);
                                this._implementWidth = _implementWidth;
                                break;
                            }
                        case "TrackSpacing":
                            {
                                TrackSpacing _trackSpacing = new TrackSpacing();
                                _trackSpacing.DeSerialize(xpathNavigator, versionInfo);
                                this._trackSpacing = _trackSpacing;
                                break;
                            }
                        // The XML element is named "Offsets", not "ImplementOffsets".
                        case "Offsets":
                            {
                                ImplementOffsets _implementOffsets = new ImplementOffsets();
                                _implementOffsets.DeSerialize(xpathNavigator, versionInfo);
                                this._implementOffsets = _implementOffsets;
                                break;
                            }
                        case "vrPhysicalImplementWidth":
                            {
                                this._physicalImplementWidth = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                                break;
                            }
                    }
                } while (xpathNavigator.MoveToNext());
                // Returns the navigator to the ImplementSettings element so the caller's next
                // MoveToNext continues among its siblings. With no children the navigator never
                // moved.
                xpathNavigator.MoveToParent();
            }
        }

        /// <summary>
        /// Writes the children in the order width, spacing, offsets, physical width. DeSerialize
        /// does not depend on that order.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("ImplementSettings", RcdConstants.SetupXmlNamespace);
            if (this._implementWidth != null)
            {
                this._implementWidth.Serialize(xmlWriter, versionInfo);
            }
            if (this._trackSpacing != null)
            {
                this._trackSpacing.Serialize(xmlWriter, versionInfo);
            }
            if (this._implementOffsets != null)
            {
                this._implementOffsets.Serialize(xmlWriter, versionInfo);
            }
            // The physical width is written under the same element name that DeSerialize matches.
            if (this._physicalImplementWidth != null)
            {
                RcdSerialize.WriteVRElement(xmlWriter, "vrPhysicalImplementWidth", this._physicalImplementWidth);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// All three required parts are checked, each one either validated itself or reported as a
        /// missing-part error, so one call can return several messages.
        /// </summary>
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            string className = this.GetType().Name;
            string assemblyName = this.GetType().AssemblyQualifiedName;
            if (this._implementWidth != null)
            {
                this._implementWidth.Validate(validationMessages);
            }
            else
            {
                validationMessages.Add(new ValidationMessage(Severity.Error, className, assemblyName, 
                    Strings.ImplementWidthNull));
            }
            if (this._trackSpacing != null)
            {
                this._trackSpacing.Validate(validationMessages);
            }
            else
            {
                validationMessages.Add(new ValidationMessage(Severity.Error, className, assemblyName,
                    Strings.TrackSpacingNull));
            }
            if (this._implementOffsets != null)
            {
                this._implementOffsets.Validate(validationMessages);
            }
            else
            {
                validationMessages.Add(new ValidationMessage(Severity.Error, className, assemblyName,
                    Strings.ImplementOffsetsNull));
            }
            // An absent physical width is not an error. Only a present one with the wrong
            // representation is reported.
            if (this._physicalImplementWidth != null)
            {
                // The representation's DomainID must be exactly "vrPhysicalImplementWidth", and
                // the reported message includes the DomainID actually found.
                if (this.PhysicalImplementWidth.Representation.DomainID != "vrPhysicalImplementWidth")
                {
                    validationMessages.Add(new ValidationMessage(Severity.Error, className, assemblyName,
                        string.Format(CultureInfo.CurrentCulture, Strings.PhysicalWidthPropertyInvalid, 
                        this._physicalImplementWidth.Representation.DomainID)));
                }
            }
            return validationMessages;
        }

        /// <summary>
        /// Appends to the caller's list the messages from a fresh run of the parameterless
        /// overload.
        /// </summary>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }
        #endregion
    }
    #endregion
}
