namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.Tools.UI.Converters;

	#region IMPORT, EXPORT function 

	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public class SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValueCropInputAlias 
	{ 
		[XmlAttribute]
		public String eridCropInputRef;

		[XmlAttribute("cropInputAlias")]
		public byte cropInputAlias ;

	} // Class end

	#endregion
}
