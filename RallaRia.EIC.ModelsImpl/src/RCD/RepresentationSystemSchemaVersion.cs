namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RepresentationSystemSchemaVersion {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int major;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int minor;

        public RepresentationSystemSchemaVersion()
        {
            this.major = 3;
            this.minor = 0;
        }
    }

}
