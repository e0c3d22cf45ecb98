/*
 * Writes an implement's working width by wrapping DistanceChoice's own output in an ImplementWidth
 * element of the setup namespace. Reading delegates entirely to the base class, and validation
 * never reports anything.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// The working width of an implement, as a distance or in rows (see DistanceChoice).
    /// </summary>
    [Serializable]
    public class ImplementWidth : DistanceChoice, ICustomSerializable, IValidate
    {
        public ImplementWidth()
        {
        }

        /// <summary>
        /// The `new` modifier hides the base method rather than overriding it, so a call made
        /// through a DistanceChoice reference writes no ImplementWidth element.
        /// </summary>
        public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("ImplementWidth", RcdConstants.SetupXmlNamespace);
            base.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();
        }

        public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);
        }

        public ArrayList Validate()
        {
            // This always returns an empty list, so the overload below adds nothing to
            // validationMessages.
            return new ArrayList();
        }

        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(Validate());
        }
    }
}
