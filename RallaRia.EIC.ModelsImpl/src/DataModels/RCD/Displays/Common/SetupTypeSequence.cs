using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup", AnonymousType = true)]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeSequence : SequenceDefinition, RallaRia.EIC.Models.RCD.Setup.ISequence
    {
        public SetupTypeSequence()
        {
        }

        public SetupTypeSequence(System.Guid id, System.Guid hostID, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
        }

        internal static SetupTypeSequence Create(RallaRia.EIC.Models.RCD.Setup.ISequence entity)
        {
            return (SetupTypeSequence)((SetupTypeSequence)entity).MemberwiseClone();
        }

    }
}
