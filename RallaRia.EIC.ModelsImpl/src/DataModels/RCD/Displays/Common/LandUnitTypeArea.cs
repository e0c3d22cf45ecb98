namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    
    using System.ComponentModel;
    using System.Xml.Serialization;
    using RallaRia.EIC.SpatialTools;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
[DesignerCategoryAttribute("code")]
public class LandUnitTypeArea : VariableRepresentationValueType {
}
}
