/*
 * Holds the two settings blocks of an implement definition and moves them to and from XML.
 * DeSerialize walks the child elements of the current node. For each matching name it builds an
 * ImplementSettings or ImplementAutomationSettings, links it back to this object and lets it read
 * itself. Serialize writes the blocks back inside one ImplementDefinition element, and Validate
 * gathers messages from whichever blocks are present. Either block may be null, and Serialize and
 * Validate both skip a null block.
 */
using System.Collections;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    public class ImplementDefinition : ICustomSerializable, IValidate
    {
        private ImplementSettings _implementSettings;
        private ImplementAutomationSettings _implementAutomationSettings;
        private ImplementModel _schemaParent;
        private Implement _alternateSchemaParent;
        public ImplementAutomationSettings ImplementAutomationSettings
        {
            get { return _implementAutomationSettings; }
            set { _implementAutomationSettings = value; }
        }

        public ImplementSettings ImplementSettings
        {
            get { return _implementSettings; }
            set { _implementSettings = value; }
        }

        public ImplementModel SchemaParent
        {
            get { return _schemaParent; }
            set { _schemaParent = value; }
        }

        public Implement AlternateSchemaParent
        {
            get { return _alternateSchemaParent; }
            set { _alternateSchemaParent = value; }
        }
        #region Ctors

        public ImplementDefinition()
        {
        }

        public ImplementDefinition(ImplementAutomationSettings implementAutomationSettings,
                                   ImplementSettings implementSettings)
        {
            this._implementAutomationSettings = implementAutomationSettings;
            this._implementSettings = implementSettings;
        }

        #endregion

        #region Methods

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // If the element has no children, the navigator does not move and both fields keep
            // their current values.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Element names other than the two below are ignored. If a name occurs twice,
                    // the later block replaces the earlier one.
                    switch (xpathNavigator.LocalName)
                    {
                        case "ImplementSettings":
                            ImplementSettings implementSettings = new ImplementSettings();
                            // The parent link is set before the child reads its element, so it is
                            // already in place during that call. The child must leave the
                            // navigator on this same element, because MoveToNext continues from
                            // wherever the navigator is.
                            implementSettings.SchemaParent = this;
                            implementSettings.DeSerialize(xpathNavigator, versionInfo);
                            this._implementSettings = implementSettings;
                            break;
                        case "ImplementAutomationSettings":
                            ImplementAutomationSettings implementAutomationSettings =
                                new ImplementAutomationSettings();
                            implementAutomationSettings.SchemaParent = this;
                            implementAutomationSettings.DeSerialize(xpathNavigator, versionInfo);
                            this._implementAutomationSettings = implementAutomationSettings;
                            break;
                    }
                }
                while (xpathNavigator.MoveToNext());
                // Returns the navigator to the node it was on at entry, so a caller looping over
                // its own siblings continues from the right place.
                xpathNavigator.MoveToParent();
            }
        }

        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("ImplementDefinition", "urn:schemas-rallaria-com:RCD:Setup");
            // Blocks are always written in a fixed order, settings before automation settings,
            // whatever order they were read in. A null block produces no child element.
            if (this._implementSettings != null)
            {
                this._implementSettings.Serialize(xmlWriter, versionInfo);
            }
            if (this._implementAutomationSettings != null)
            {
                this._implementAutomationSettings.Serialize(xmlWriter, versionInfo);
            }
            xmlWriter.WriteEndElement();
        }

        public ArrayList Validate()
        {
            ArrayList messages = new ArrayList();
            if (this._implementSettings != null)
            {
                this._implementSettings.Validate(messages);
            }
            if (this._implementAutomationSettings != null)
            {
                this._implementAutomationSettings.Validate(messages);
            }
            return messages;
        }

        /// <summary>
        /// Appends the messages from a fresh Validate() run to the caller's list, so several
        /// objects can report into one shared list.
        /// </summary>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }

        #endregion
    }
}
