using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public class InitialBlockTypeEquipmentConfigurationMeterSectionRef
	{
		[XmlAttribute]
		public int idRef;
	}
}
