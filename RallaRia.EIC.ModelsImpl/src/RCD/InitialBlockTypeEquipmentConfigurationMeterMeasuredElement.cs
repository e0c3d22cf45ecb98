using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockTypeEquipmentConfigurationMeterMeasuredElement : EquipmentElement, IMeasuredElement
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Turnout")]
        public VariableRepresentationValueType _Turnout;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double calibration;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool calibrationSpecified;

        private RallaRia.RepresentationSystem.VariableNumber _turnout;

        [XmlIgnore]
        public double Calibration
        {
            get
            {
                return calibration;
            }
        }

        [XmlIgnore]
        [DisplayName("Turnout Value")]
        public VariableNumber Turnout
        {
            get
            {
                return _turnout;
            }
        }

        public override void SetReferences()
        {
            base.SetReferences();

            _turnout = ModelUtil.GetVariableNumber(_Turnout);
            ModelUtil.FinishWith(_Turnout);
        }
    }
}
