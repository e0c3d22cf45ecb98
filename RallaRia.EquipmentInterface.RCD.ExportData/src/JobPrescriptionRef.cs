using System;
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// This Class acts as a reference to prescription layer in prescription.xml
	/// </summary>
	[Serializable()]
	public class JobPrescriptionRef : ICustomSerializable
	{
		#region properties
		/// <summary>
		/// Prescription layer ERID Reference
		/// </summary>
		public Guid PrescriptionLayer
		{
			// Guid.Empty means no prescription layer has been set.
			get{ return _prescriptionLayer;}
			set{ _prescriptionLayer = value;}
		}
		/// <summary>
		/// OperationId mentioned here must be same as the one present in 
		/// prescptione file.
		/// </summary>
		public int OperationId
		{
			// Minus one means no operation has been set.
			get{ return _operationId;}
			set{ _operationId = value;}
		}
		/// <summary>
		/// Every assigned value, including one read back from XML, passes through
		/// MakeValidStringAttribute before it is stored.
		/// </summary>
		public string Representation
		{
			get{return _representation;}
			set{_representation = StringValidation.MakeValidStringAttribute(value);}
		}  
		#endregion
      
		#region members
		Guid _prescriptionLayer = Guid.Empty;
		int _operationId = -1;
		string _representation = string.Empty;
		#endregion

		#region Constructors
		/// <summary>
		/// C# requires default constructor to be explicitly defined for serialization
		/// </summary>
		public JobPrescriptionRef()
		{}

		/// <summary>
		/// Parametrized constructor for initialization with values
		/// </summary>
		/// <param name="prescriptionLayer">This Erid references 
		/// prescription layer tag in prescription.xml file</param>
		/// <param name="operationId">This Id should match 
		/// prescription file operationId present in piece</param>
		public JobPrescriptionRef(Guid  prescriptionLayer, int operationId, string representation)
		{
			PrescriptionLayer = prescriptionLayer;
			OperationId = operationId;
			Representation = representation;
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
			//Element - PrescriptionLayerRef
			xmlWriter.WriteStartElement("PrescriptionLayerRef","urn:schemas-rallaria-com:RCD:Setup");
			// The B format writes the Guid in braces; an unset layer is written as the empty Guid
			// rather than omitted.
			RcdSerialize.WriteAttribute(xmlWriter, "eridRef", PrescriptionLayer.ToString("B"));
			RcdSerialize.WriteAttribute(xmlWriter, "operationID", XmlConvert.ToString(OperationId));
			// Written even when empty, so the attribute is always present in the output.
			RcdSerialize.WriteAttribute(xmlWriter, "representation", Representation);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Creates an instance of this class from an XPathNavigator positioned appropriately.
		/// </summary>
		/// <param name="xpathNavigator">A navigator positioned on a correct node.</param>
		/// <param name="versionInfo">VersionInfo of incoming XML</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// All three attributes are treated as required: a missing or malformed eridRef or
			// operationID makes XmlConvert throw.
			PrescriptionLayer= XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridRef",string.Empty));
			OperationId = XmlConvert.ToInt32(xpathNavigator.GetAttribute("operationID", string.Empty));
			Representation = xpathNavigator.GetAttribute("representation", string.Empty);
		}
		#endregion
	}
}
