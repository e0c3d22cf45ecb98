using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlInclude(typeof(TransportOtherTransportType))]
	[XmlInclude(typeof(TransportProductTransportType))]
    public class TransportBaseType : ITransport, IRcdEntityProcessor, IEntityProcessor
	{
        /// <remarks/>
        [XmlAttribute]
        public string machineNote;

        private TransportType _transportType;

        #region ITransport Members

        /// <summary>
        /// Whether this transport is product transport.
        /// </summary>
        [XmlIgnore]
        public bool IsProductTransport
        {
            get { return _transportType == TransportType.Product; }
        }

        /// <summary>
        /// Whether this transport is other product transport.
        /// </summary>
        [XmlIgnore]
        public bool IsOtherTransport
        {
            get { return _transportType == TransportType.Other; }
        }

        /// <summary>
        /// Machine note for the transport
        /// </summary>
        [XmlIgnore]
        public string MachineNote
        {
            get { return machineNote; }
            set
            {
                ModelUtil.VerifyNotNull(value, "MachineNote");
                if (value.Length > 254)
                {
                    throw new ArgumentOutOfRangeException("value",
                                                          string.Format(Strings.StringTooBigErrorFmt, "Content",
                                                                        254));
                }
                machineNote = value;
            }
        }

        /// <summary>
        /// Virtual method to set references for this Transport .
        /// </summary>
        public virtual void SetReferences()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Virtual method to set references for this Transport .
        /// </summary>
        public virtual void SetReferences(ISetup setup)
        {
        }

        /// <summary>
        /// Virtual method to validate references for this Transport.
        /// </summary>
        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            return true; // It's not this object that is invalid
        }

        #endregion

        #region IRcdEntityProcessor Members

        /// <summary>
        /// Sets the transport type of this Transport.
        /// </summary>
	    protected TransportType Type
	    {
	        set { _transportType = value; }
	    }

	    #endregion

        protected enum TransportType
        {
            Product = 0,
            Other,
        }
	}
}
