using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// This data class holds the default properties for the machine automation settings.
    /// </summary>
    public class MachineAutomationSettings : ICustomSerializable, IValidate
    {
        #region Properties

        private VariableNumber _turnRadius;
        private int _turnSensitivity;
        private MachineDefinition _schemaParent;

        /// <summary>
        /// Property of turn radius
        /// </summary>
        public VariableNumber TurnRadius
        {
            get { return _turnRadius; }
            set { _turnRadius = value; }
        }

        /// <summary>
        /// Property of turn sensitivity
        /// </summary>
        public int TurnSensitivity
        {
            get { return _turnSensitivity; }
            set { _turnSensitivity = value; }
        }
        
        /// <summary>
        /// Property of parent
        /// </summary>
        public MachineDefinition SchemaParent
        {
            get { return _schemaParent; }
            set { _schemaParent = value; }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public MachineAutomationSettings()
        {

        }

        /// <summary>
        /// Constructor overload
        /// </summary>
        /// <param name="turnRadius"></param>
        /// <param name="turnSensitivity"></param>
        public MachineAutomationSettings(VariableNumber turnRadius, byte turnSensitivity)
        {
            _turnSensitivity = turnSensitivity;
            _turnRadius = turnRadius;
        }
        #endregion Constructors

        #region ICustomSerializable members

        /// <summary>
        /// Implements De-serializing structured XML into the data in the properties.
        /// </summary>
        /// <param name="xpathNavigator">The navigator positioned on the XML to read.</param>
        /// <param name="versionInfo">The struct holds property values like major, minor, and build refering to RCD schema version.</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {

            // The attribute is required: if it is missing, the empty string makes
            // XmlConvert.ToByte throw, and values outside 0 to 255 throw as well.
            _turnSensitivity = XmlConvert.ToByte(xpathNavigator.GetAttribute("turnSensitivity", string.Empty));

            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Only vrTurnRadius is read; any other child element is ignored.
                    switch (xpathNavigator.LocalName)
                    {
                        case "vrTurnRadius":
                            _turnRadius = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                //Move back to the MachineAutomationSettings node
                xpathNavigator.MoveToParent();
            }
        }

        /// <summary>
        /// Implements serializing data in the object to structured XML.
        /// </summary>
        /// <param name="xmlWriter">The writer that receives the XML.</param>
        /// <param name="versionInfo">The struct holds property values like major, minor, and build refering to RCD schema version.</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("MachineAutomationSettings", RcdSerialize.SetupNamespace);

            // Always written, using the invariant culture so the format matches what
            // XmlConvert.ToByte reads back; values above 255 would then fail on reading.
            RcdSerialize.WriteAttribute(xmlWriter, "turnSensitivity", _turnSensitivity.ToString(CultureInfo.InvariantCulture));

            if (_turnRadius != null)
            {
                RcdSerialize.WriteVRElement(xmlWriter, "vrTurnRadius", _turnRadius);
            }

            xmlWriter.WriteEndElement();
        }

        #endregion ICustomSerializable members

        #region IValidate members

        public ArrayList Validate()
        {
            return null;
		}

		public void Validate(ArrayList validationMessages)
		{
		}

		#endregion IValidate members
	}
}
