using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    [Serializable]
    public class SeedLotType : EntityReplicationType
    {
        [XmlElement("SeedGerminationPercent")]
        public VariableRepresentationValueType _SeedGerminationPercent;
        public DefinedTypeRepresentationValue dtSeedSize;
        [XmlElement("SeedWeight")]
        public SeedLotTypeSeedWeight _SeedWeight;
        [XmlAttribute]
        public DateTime dateTested;
        [XmlIgnore]
        public bool dateTestedSpecified;
        [XmlAttribute]
        public string seedOrigin;

        public SeedLotType()
        {
        }
    }
}
