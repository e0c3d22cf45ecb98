using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [XmlInclude(typeof (OperatorType))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    public class ParticipantType : EntityReplicationNamedStateType, IClient
    {
        #region Constructors

        public ParticipantType() { }

        public ParticipantType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures) { }

        #endregion
        #region Internal Methods

        internal static ParticipantType Create(IClient entity)
        {
            ParticipantType source = (ParticipantType)((ParticipantType)entity).MemberwiseClone();
            return source;
        }

        #endregion
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class OperatorType : ParticipantType, IOperator
    {
        #region Instance Data

        [XmlAttribute]
        public string operatorLicense;

        #endregion
        #region Constructors

        public OperatorType() { }

        public OperatorType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures) { }

        #endregion
        #region IOperator Members

        [XmlIgnore]
        public string LicenseNumber
        {
            get { return operatorLicense; }
            set
            {
                ModelUtil.VerifyNotNull(value, "LicenseNumber");
                if (value.Length > 20) throw new ArgumentOutOfRangeException("value", string.Format(Strings.StringTooBigErrorFmt, "LicenseNumber", 20));
                operatorLicense = value;
                SignalChange();
            }
        }

        #endregion

        #region Internal Methods

        internal new static OperatorType Create(IOperator entity)
        {
            return (OperatorType)((OperatorType)entity).MemberwiseClone();
        }

        #endregion
    }
}
