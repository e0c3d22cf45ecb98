using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    public class SeedLotTypeSeedWeight
    {
        public VariableRepresentationValueType vrSeedsPerContainer;
        public VariableRepresentationValueType vrSeedsPerWeight;
        public VariableRepresentationValueType vrWeightPerContainer;
        public VariableRepresentationValueType vrWeightPer1000Seed;

        public SeedLotTypeSeedWeight()
        {
        }
    }
}
