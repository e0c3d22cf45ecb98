/*
 * Carrier wraps the shared product-mix serialization in a Carrier XML element in the RCD Setup
 * namespace, reads entirely through the base class, and gathers the base class's validation
 * messages.
 */
using System;
using System.Collections;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using System.Xml.XPath;
using System.Xml;
using BF = System.Reflection.BindingFlags;


namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    [Serializable]
	public class Carrier : ProductMixComponentBase, ICustomSerializable, IValidate
	{
		public Carrier()
		{
		}
		public Carrier(CropInputComponent product, VariableNumber solutionRate) : base(product, solutionRate)
		{
		}
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// Opening the element before the base call nests everything the base writes inside
			// Carrier, and the matching WriteEndElement closes it.
			xmlWriter.WriteStartElement("Carrier", "urn:schemas-rallaria-com:RCD:Setup");
			base.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Reading passes the navigator straight to the base without checking the element name.
			base.DeSerialize(xpathNavigator, versionInfo);
		}

        public ArrayList Validate()
        {
            ArrayList validationList = new ArrayList();
            base.Validate(validationList);
            return validationList;
        }

        public void Validate(ArrayList validationMessages)
        {
            // Adds this carrier's messages to the caller's list and keeps the entries already
            // there.
            validationMessages.AddRange(Validate());
        }

 	}
}
