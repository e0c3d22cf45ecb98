using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(TypeName="SpatialDataLayerReferenceType", Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    public class SpatialDataLayerReferenceType1 : EntityReplicationType
    {
        [XmlAttribute(DataType="IDREF")]
        public string spatialDataLayerID;

        public SpatialDataLayerReferenceType1()
        {
        }
    }
}
