namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.ModelsImpl.DataModels;
	using RallaRia.RepresentationSystem;
	using RallaRia.GISGeneral;
	using RallaRia.EIC.Models.RCD;

	#region IMPORT, EXPORT function 

	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public class SpatialCatalogSpatialItems1
	{
		[XmlElementAttribute("PrescriptionLayer")]
		public SpatialCatalogSpatialItemsPrescriptionLayer[] _PrescriptionLayer;

		[XmlElementAttribute("VarietyLocatorLayer")]
		public SpatialCatalogSpatialItemsVarietyLocatorLayer _VarietyLocatorLayer;

		[XmlElementAttribute("ReferenceLayer")]
		public SpatialCatalogSpatialItemsReferenceLayer[] _ReferenceLayer;

		[XmlAttribute]
		public String eridFieldRef;

	} //Class end
	#endregion
}
