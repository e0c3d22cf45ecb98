namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Totals")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RCDTotalsFileLogDataBlockTotals {
        
        [System.Xml.Serialization.XmlElementAttribute("Operation")]
        public RCDTotalsFileLogDataBlockTotalsOperation[] _Operation;
        
        [System.Xml.Serialization.XmlElementAttribute("Total")]
        public VariableRepresentationValueType[] _Total;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taskRegionId;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Totals")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RCDTotalsFileLogDataBlockTotalsOperation {

        [System.Xml.Serialization.XmlElementAttribute("Total")]
        public VariableRepresentationValueType[] _Total;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int idRef;
    }

}
