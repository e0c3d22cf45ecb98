using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;

using RallaRia.Utilities;
using RallaRia.Exceptions;



namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Represents an flag with user defined meaning
	/// </summary>
	[Serializable]
	public class NamedFlagType : FlagType, ICustomSerializable, IValidate
	{
		#region Constructor(s)
		/// <summary>
		/// Constructor
		/// </summary>
		public NamedFlagType()
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name of the flag type</param>
		/// <param name="lastModified">Date last modified</param>
		/// <param name="sourceNode"><see cref="Guid"/> of node last to modify</param>
		/// <param name="active">Is this flag active?</param>
		public NamedFlagType(string name, DateTime lastModified, Guid sourceNode, bool active) : base(name, lastModified, sourceNode, active)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name of the flag type</param>
		/// <param name="erid">Entity reference Id for flag type</param>
		/// <param name="lastModified">Date last modified</param>
		/// <param name="sourceNode"><see cref="Guid"/> of node last to modify</param>
		/// <param name="active">Is this flag active?</param>
		public NamedFlagType(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active) : base(name, erid, lastModified, sourceNode, active)
		{
		}
		#endregion

		#region ICustomSerializable Members
		/// <summary>
		/// Serialize this object
		/// </summary>
		/// <param name="xmlWriter">Xml Writer</param>
		/// <param name="versionInfo">Contains the version of the object being written</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// The element name and namespace are written here, and the base class writes the
			// content inside it. Setup wraps these elements in FlagTypes and reads them back by
			// the name NamedFlagType, so the name must stay in step with that reader.
			xmlWriter.WriteStartElement("NamedFlagType", "urn:schemas-rallaria-com:RCD:Setup");
			base.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Deserialize this object
		/// </summary>
		/// <param name="xpathNavigator">Xml Reader</param>
		/// <param name="versionInfo">Contains the version of the object being read</param>
		public void DeSerialize(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// All reading is done by the base class, which adds no fields of its own. The
			// navigator position is left wherever the base class leaves it.
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion

		#region Validation
		/// <summary>
		/// Validate this instance
		/// </summary>
		/// <returns>ArrayList instance containing validation information</returns>
		public ArrayList Validate()
		{
			ArrayList validationResults = new ArrayList();

			// Validation rules come entirely from the base class. This wrapper only supplies a
			// fresh list for them.
			base.Validate(validationResults);

			return validationResults;
		}
		/// <summary>
		/// Validate this instance
		/// </summary>
		/// <param name="validationMessages">ArrayList instance containing validation information</param>
		public void Validate(ArrayList validationMessages)
		{
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
}
