using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Version of the representation system, written as its own element in the BasicTypes
	/// namespace.
	/// </summary>
	public class RepresentationSystemVersion : VersionInfo, ICustomSerializable, IValidate
	{
		public RepresentationSystemVersion() : base()
		{
		}
		public RepresentationSystemVersion(int major, int minor) : base(major, minor)
		{
		}

		#region ICustomSerializable Members

		/// <summary>
		/// Method to serialize a custom instance to a BT Version
		/// </summary>
		/// <param name="xmlWriter"></param>
		/// <param name="versionInfo"></param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// The base output must be nested inside this element, so this start call comes before
			// the base call and the end call after it.
			xmlWriter.WriteStartElement("bt", "RepresentationSystemVersion", "urn:schemas-rallaria-com:BasicTypes");
			base.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Method to deserialize a custom BT Version to a instance
		/// </summary>
		/// <param name="xpathNavigator"></param>
		/// <param name="versionInfo"></param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);
		}

		#endregion ICustomSerializable Members

		#region IValidate Members

		/// <summary>
		/// Method to validate the instance.
		/// </summary>
		/// <returns>A validate report</returns>
		public ArrayList Validate()
		{
			ArrayList validationMessages = new ArrayList();
			base.Validate(validationMessages);
			return validationMessages;
		}

		public void Validate(ArrayList validationMessages)
		{
			// A fresh list from the parameterless overload is appended, so existing messages are
			// kept; a null list throws.
			validationMessages.AddRange(this.Validate());
		}

		#endregion IValidate Members
	}
}
