using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[SerializableAttribute]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	public class SpatialCatalogSpatialItems3 
    {
		
		/// <remarks/>
		[XmlElementAttribute("DitchTracks", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.DitchTrackType _DitchTracks;
		
		/// <remarks/>
		[XmlElementAttribute("LeveeTracks", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.LeveeTrackType _LeveeTracks;
		
		/// <remarks/>
		[XmlElementAttribute("DrainDesign", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.DrainDesignType[] _DrainDesign;
		
		/// <remarks/>
		[XmlElementAttribute("ContourData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.ContourDataType _ContourData;
		
		/// <remarks/>
		[XmlElementAttribute("BestFitLevee", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.ContourDataType _BestFitLevee;
		
		/// <remarks/>
		[XmlElementAttribute("DitchData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.DitchDataType[] _DitchData;

		/// <remarks/>
		[XmlElementAttribute("SurveyData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.SurveyDataType _SurveyData;
		
		/// <remarks/>
		[XmlElementAttribute("BenchmarkElevation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.BenchmarkDataType[] _BenchmarkElevation;
		
		/// <remarks/>
		[XmlElementAttribute("DrainageMap", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.DrainageMapDataType _DrainageMap;
		
		/// <remarks/>
		[XmlElementAttribute("DepressionMap", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DataModels.RCD.Displays.Common.DepressionMapDataType _DepressionMap;
		
		/// <remarks/>
		[XmlAttributeAttribute()]
		public string eridFieldRef;
		
	}
}
