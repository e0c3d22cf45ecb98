namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.Tools.UI.Converters;
	using RallaRia.RepresentationSystem;
	using RallaRia.GISGeneral;

	#region IMPORT function

	[Serializable]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
	[DesignerCategory("code")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public class SpatialCatalogSpatialItems
	{
		[XmlElement("ABCurve", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public ABCurveType[] _ABCurve;

		[XmlAttribute]
			public String eridFieldRef;

	} // Class end

	#endregion

}
