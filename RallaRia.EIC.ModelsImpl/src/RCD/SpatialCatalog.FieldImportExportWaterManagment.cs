namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.Tools.UI.Converters;
	using RallaRia.RepresentationSystem;
	using RallaRia.GISGeneral;

	#region IMPORT, EXPORT function 
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public class SpatialCatalogSpatialItems3
	{
		[XmlElementAttribute("DitchTracks", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DitchTrackType _DitchTracks;

		[XmlElementAttribute("LeveeTracks", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public LeveeTrackType _LeveeTracks;

		[XmlElementAttribute("DrainDesign", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DrainDesignType[] _DrainDesign;

		[XmlElementAttribute("ContourData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ContourDataType _ContourData;

		[XmlElementAttribute("BestFitLevee", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ContourDataType _BestFitLevee;

		[XmlElementAttribute("DitchData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DitchDataType[] _DitchData;

		[XmlElementAttribute("SurveyData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public SurveyDataType _SurveyData;

		[XmlElementAttribute("BenchmarkElevation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public BenchmarkDataType[] _BenchmarkElevation;

		[XmlElementAttribute("DrainageMap", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DrainageMapDataType _DrainageMap;

		[XmlElementAttribute("DepressionMap", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DepressionMapDataType _DepressionMap;

		[XmlAttribute]
		public String eridFieldRef;

	} //Class end

	#endregion
}
