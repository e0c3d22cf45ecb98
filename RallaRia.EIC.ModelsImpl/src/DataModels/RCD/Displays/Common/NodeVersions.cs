namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System;

	[Serializable]
	[XmlRootAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:BasicTypes")]
	[DesignerCategoryAttribute("code")]
	public class NodeVersions
	{
		
		[XmlElementAttribute("Node")]
		public NodeVersionsNode[] _Node;

	}

	[Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:BasicTypes")]
	[DesignerCategoryAttribute("code")]
	public class NodeVersionsNode
	{
		
		[XmlElementAttribute("ChangeException")]
		public NodeVersionsNodeChangeException _ChangeException;
		
		[XmlAttributeAttribute()]
		public string uuid;
		
		[XmlAttributeAttribute()]
		public System.DateTime lastSeen;

	}
}
