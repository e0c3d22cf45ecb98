namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD.Log;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RCDLogFileRCDLogBlockLogDataBlock : LogDataBlockType, ILogDataBlock, IEntityProcessor
    {
        [XmlIgnore()]
        public string Processor
        {
            get { return logDataProcessor ?? ""; }
        }

        #region IEntityProcessor Members

        public void SetReferences()
        {
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion
    }
}
