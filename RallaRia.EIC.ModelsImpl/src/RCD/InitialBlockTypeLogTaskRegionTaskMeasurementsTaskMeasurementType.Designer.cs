#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    public enum InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType {
        
        /// <remarks/>
        weather,
        
        /// <remarks/>
        observation,
        
        /// <remarks/>
        machineInfo,
    }
}

#pragma warning restore 1591
