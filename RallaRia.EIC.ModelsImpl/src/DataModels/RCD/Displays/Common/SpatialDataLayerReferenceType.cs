using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(Namespace="urn:schemas-rallaria-com:SpatialTypes")]
    [DesignerCategory("code")]
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class SpatialDataLayerReferenceType : EntityReplicationType
    {
        [XmlAttribute(DataType="IDREF")]
        public string spatialDataLayerID;

        public SpatialDataLayerReferenceType()
        {
        }
    }
}
