using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class TransportTicketTypeCargo
	{
		
		/// <remarks/>
        [XmlElement("ProductTransport", typeof(TransportProductTransportType))]
        [XmlElement("OtherTransport", typeof(TransportOtherTransportType))]
		public TransportBaseType _Item;
	}
}
