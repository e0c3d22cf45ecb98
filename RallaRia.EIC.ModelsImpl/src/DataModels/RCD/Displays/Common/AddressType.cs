namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class AddressType : EntityReplicationNamedType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string addressTypeRef;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string line1;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string line2;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string line3;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string city;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string county;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string state;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string postalCode;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string country;
	}
}
