/*
 * Reads and writes the machine settings element, which holds a hitch-type value and a block of
 * machine offsets. DeSerialize scans the child elements. It hands an Offsets element to a new
 * MachineOffsets linked back to this object, and reads a dtHitchType element through RcdSerialize.
 * Serialize writes both back inside a MachineSettings element and leaves out whichever one is
 * null.
 */
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    public class MachineSettings : ICustomSerializable, IValidate
    {
        private RallaRia.RepresentationSystem.DefinedTypeValue _hitchType;
        private MachineOffsets _machineOffsets;
        private MachineDefinition _schemaParent;

        public RallaRia.RepresentationSystem.DefinedTypeValue HitchType
        {
            get { return _hitchType; }
            set { _hitchType = value; }
        }

        public MachineOffsets MachineOffsets
        {
            get { return _machineOffsets; }
            set { _machineOffsets = value; }
        }

        public MachineDefinition SchemaParent
        {
            get { return _schemaParent; }
            set { _schemaParent = value; }
        }

        #region Ctors

        public MachineSettings()
        {
        }

        private MachineSettings(MachineOffsets machineOffsets, RallaRia.RepresentationSystem.DefinedTypeValue hitchType)
        {
            this._machineOffsets = machineOffsets;
            this._hitchType = hitchType;
        }

        #endregion

        #region Methods

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // With no child elements, the navigator stays put and both fields keep their values.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {

                        case "Offsets":
                            MachineOffsets machineOffsets = new MachineOffsets();
                            // The offsets block gets its parent link before reading. It must leave
                            // the navigator on the Offsets element for MoveToNext to work.
                            machineOffsets.SchemaParent = this;
                            machineOffsets.DeSerialize(xpathNavigator, versionInfo);
                            this._machineOffsets = machineOffsets;
                            break;

                        case "dtHitchType":
                            // A repeated dtHitchType element overwrites the earlier value. Unknown
                            // names fall through the switch untouched.
                            this._hitchType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                            break;
                    }
                }
                while (xpathNavigator.MoveToNext());
                // Puts the navigator back on the node it was on at entry.
                xpathNavigator.MoveToParent();
            }
        }

        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("MachineSettings", "urn:schemas-rallaria-com:RCD:Setup");
            // The cast to object makes this a plain reference null test, bypassing any == operator
            // DefinedTypeValue may define. The hitch type is written before the offsets.
            if ((object)this._hitchType != null)
            {
                RallaRia.EquipmentInterface.RCD.Common.RcdSerialize.WriteDTElement(xmlWriter, "dtHitchType",
                                                                                    this._hitchType);
            }

            if (this._machineOffsets != null)
            {
                this._machineOffsets.Serialize(xmlWriter, versionInfo);
            }
            xmlWriter.WriteEndElement();
        }

        public System.Collections.ArrayList Validate()
        {
            return null;
        }

        public void Validate(System.Collections.ArrayList validationMessages)
        {
        }

        #endregion
    }
}
