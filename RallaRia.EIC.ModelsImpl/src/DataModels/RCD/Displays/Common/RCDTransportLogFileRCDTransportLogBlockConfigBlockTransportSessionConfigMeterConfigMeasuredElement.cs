namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    public class RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfigMeasuredElement : EquipmentElement1, ICloneable
    {
        public object Clone()
        {
            RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfigMeasuredElement newClone = (RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfigMeasuredElement)this.MemberwiseClone();
            newClone.SetReferences(newClone._Item, newClone.vrLatency);
            return newClone;
        }
    }
}
