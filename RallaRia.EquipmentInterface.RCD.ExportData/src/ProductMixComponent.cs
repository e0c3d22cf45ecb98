/*
 * Writes a product-and-rate pair held by ProductMixComponentBase as a ProductMixComponent XML
 * element and gathers its validation messages.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using System.Xml.XPath;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	///<summary>
	///An element of a ProductMix.  Consists of a CropInputComponent reference and a solution rate.
	///</summary>
	[Serializable]
	public class ProductMixComponent : ProductMixComponentBase, ICustomSerializable, IValidate
	{
		#region auto-generated code

		public ProductMixComponent() {}

		public ProductMixComponent(CropInputComponent product, VariableNumber solutionRate) : base(product, solutionRate) {}

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("ProductMixComponent", "urn:schemas-rallaria-com:RCD:Setup");

			// The base content is written between the start and end calls, so it nests inside this
			// element.
			base.Serialize(xmlWriter, versionInfo);

			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Nothing is read or checked here beyond what the base does.
			base.DeSerialize(xpathNavigator, versionInfo);
		}

		public ArrayList Validate()
		{
			ArrayList validationMessages = new ArrayList();

			base.Validate(validationMessages);

			return validationMessages;
		}

		public void Validate(ArrayList validationMessages)
		{
			// Messages are built in a fresh list and appended, so entries already in the caller's
			// list are kept.
			validationMessages.AddRange(this.Validate());
		}
		#endregion
	}
}
