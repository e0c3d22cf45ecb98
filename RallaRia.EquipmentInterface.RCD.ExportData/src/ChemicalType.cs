using System;
using System.Collections; //for Validate
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Chemical type record that may carry a reference id linking it to an external setup file.
	/// </summary>
	[Serializable()]
	public class ChemicalType : NamedEntityReplication ,ICustomSerializable,IValidate
	{
		#region properties
		/// <summary>
		/// This is value for product attribute defined in external setup file. This value
		/// is used to link taskdata and corresponding setup file.
		/// </summary>
		public int ReferenceAttributeId
		{
			get{return _referenceAttributeId;}
			set{_referenceAttributeId = value;}
		}
		#endregion
		#region members
		/// <summary>
		/// Minus one marks a chemical type that has no link to an external setup file.
		/// </summary>
		private int  _referenceAttributeId = -1;
		#endregion

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ChemicalType()
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Internal Name of ChemicalType</param>
		/// <param name="lastModified">Last Modified time of ChemicalType</param>
		/// <param name="sourceNode">Source Node of ChemicalType</param>
		/// <param name="referenceAttributeId">If this chemical type is read from external file this attribute will have value else -1</param>
		public ChemicalType(string name, DateTime lastModified, Guid sourceNode, int referenceAttributeId) 
			: base(name, lastModified, sourceNode)
		{
			ReferenceAttributeId = referenceAttributeId;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Internal name of ChemicalType</param>
		/// <param name="erid">ERID of ChemicalType</param>
		/// <param name="lastModified">Last Modified time of ChemicalType</param>
		/// <param name="sourceNode">Source Node of ChemicalType</param>
		/// <param name="referenceAttributeId">If this chemical type is read from external file this attribute will have value else -1</param>
		public ChemicalType(string name, Guid erid, DateTime lastModified, Guid sourceNode, int referenceAttributeId)
			: base(name,erid,lastModified,sourceNode) 
		{
			ReferenceAttributeId = referenceAttributeId;
		}
		#endregion

		#region CustomSerializer
		/// <summary>
		/// Serializes the class into the provided xmlwriter
		/// </summary>
		/// <param name="xmlWriter">XmlWriter into which this instance is to be serialized</param>
		/// <param name="versionInfo">VersionInfo of the RCD file</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("ChemicalType","urn:schemas-rallaria-com:RCD:Setup");
			// The refAttributeID attribute is written only when a link exists, so minus one never
			// appears in the output.
			if(-1!=_referenceAttributeId)
				RcdSerialize.WriteAttribute(xmlWriter,"refAttributeID",_referenceAttributeId.ToString());
			// Own attribute goes first, before the base class writes its content into the same
			// element.
			base.Serialize(xmlWriter, versionInfo);			
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Creates an instance of this class from an XPathNavigator positioned appropriately.
		/// </summary>
		/// <param name="xpathNavigator">A navigator positioned on a correct node.</param>
		/// <param name="versionInfo">VersionInfo of incoming XML</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			string s = xpathNavigator.GetAttribute("refAttributeID",string.Empty);
			// A missing attribute reads as an empty string and leaves the current value, minus one
			// for a new instance; a non-numeric value throws from Convert.ToInt32.
			if(string.Empty != s)
				_referenceAttributeId = Convert.ToInt32(s);
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion

		#region Validate
		/// <summary>
		/// This method validates the current ChemicalType and return message list having warnings
		/// and errors in current instance.
		/// </summary>
		/// <returns>Validation Messages.</returns>
		public ArrayList Validate()
		{
			//create container for validation messages
			ArrayList validationMessages = new ArrayList();

			//call base validate
			base.Validate(validationMessages);

			// Holds only what the base validation reports; the reference id is not checked.
			return validationMessages;
		}

		/// <summary>
		/// This method validates the current ChemicalType and return message list having warnings
		/// and errors in current instance.
		/// </summary>
		/// <param name="validationMessages">List in which validation messages should be added</param>
		public void Validate(ArrayList validationMessages)
		{
			//call the method which returns list
			validationMessages.AddRange(Validate());
		}
		#endregion
	}
}
