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
	/// Version of a file's schema content, written as its own element in the BasicTypes namespace.
	/// </summary>
	public class FileSchemaContentVersion : VersionInfo, ICustomSerializable, IValidate
	{
		public FileSchemaContentVersion()
			: base()
		{
		}
		public FileSchemaContentVersion(int major, int minor)
			: base(major, minor)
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
			// The base output is enclosed in this element, so the start and end calls must stay on
			// either side of the base call.
			xmlWriter.WriteStartElement("bt", "FileSchemaContentVersion", "urn:schemas-rallaria-com:BasicTypes");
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
			// Calls the parameterless overload, so this does not recurse; messages are appended
			// after any already in the list.
			validationMessages.AddRange(this.Validate());
		}

		#endregion IValidate Members
	}
}
