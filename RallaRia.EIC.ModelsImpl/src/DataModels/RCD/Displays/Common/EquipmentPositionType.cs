namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    ///<para> Indicates by text where the equipment is attached to the tractor/equipment unit.  Intended to
    ///       be used for display text.  For example, "front", "left-front", "right-rear", "top"</para>
    /// </summary>
    /// <remarks>
    /// <para xml:lang="en"> Indicates by text where the equipment is attached to the tractor/equipment unit.  Intended to
    /// be used for display text.  For example, "front", "left-front", "right-rear", "top"</para>
    /// </remarks>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public enum EquipmentPositionType {
        
        /// <remarks/>
        front,
        
        /// <remarks/>
        rear,
        
        /// <remarks/>
        middle,
        
        /// <remarks/>
        top,
        
        /// <remarks/>
        left,
        
        /// <remarks/>
        right,
        
        /// <remarks/>
        other,
    }
}
