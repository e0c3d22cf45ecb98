using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class SectionDefinitionType : EntityReplicationType
    {
        [XmlElement("SectionParallelPathOffset")]
        public VariableRepresentationValueType _SectionParallelPathOffset;
        [XmlElement("SectionInlinePathOffset")]
        public VariableRepresentationValueType _SectionInlinePathOffset;
        [XmlElement("SectionVerticalOffset")]
        public VariableRepresentationValueType _SectionVerticalOffset;
        [XmlElement("SectionWidth")]
        public VariableRepresentationValueType _SectionWidth;

        public SectionDefinitionType()
        {
        }
    }
}
