namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.ModelsImpl.DataModels;
	using RallaRia.RepresentationSystem;
	using RallaRia.GISGeneral;

	#region IMPORT, EXPORT function 

	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public class SpatialCatalogSpatialItems2
	{
		[XmlElement("FlagSessionLayer")]
		public SpatialCatalogSpatialItemsFlagSessionLayer[] _FlagSessionLayer;

		[XmlAttribute]
		public String eridFieldRef; 

	} //Class end

	#endregion
}
