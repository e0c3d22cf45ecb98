namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Totals")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:RCD:Totals", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RCDTotalsFile {
        
        [System.Xml.Serialization.XmlElementAttribute("FileSchemaVersion")]
        public FileSchemaContentVersionInfoType _FileSchemaVersion;
        
        [System.Xml.Serialization.XmlElementAttribute("SourceApp")]
        public SourceAppVersionInfoType _SourceApp;
        
        [System.Xml.Serialization.XmlElementAttribute("LogDataBlockTotals")]
        public RCDTotalsFileLogDataBlockTotals[] _LogDataBlockTotals;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string language;
    }

}
