namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;    // For Type Converters
    using System.Xml.Serialization;

    using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.ModelsImpl.DataModels;

    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class RCDLogFileRCDLogBlock : RallaRia.EIC.Models.RCD.Log.ILogBlock, ITargetStreamProcessor
    {
        [XmlElement("ConfigBlock")]
        public InitialBlockType _ConfigBlock;

        [XmlElement("LogDataBlock")]
        public RCDLogFileRCDLogBlockLogDataBlock _LogDataBlock;


        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Configuration Block")]
        public ILogConfigurationBlock ConfigBlock
        {
            get
            {
                return this._ConfigBlock;
            }
        }

        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Data Block")]
        public ILogDataBlock DataBlock
        {
            get
            {
                return this._LogDataBlock;
            }
        }

        #region ITargetStreamProcessor Members

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(string cardPath, RallaRia.EIC.Models.CardModelType cardModelType, LogXpathUtil xpathUtil, bool isContractorDocRestricted)
        {
            if (null != _ConfigBlock)
            {
                this._ConfigBlock.SetReferences(cardPath, cardModelType, xpathUtil, isContractorDocRestricted);
            }
            if (null != _LogDataBlock)
            {
                this._LogDataBlock.SetReferences();
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion

    }
}
