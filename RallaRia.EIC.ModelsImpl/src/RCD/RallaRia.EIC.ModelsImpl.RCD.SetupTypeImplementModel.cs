using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeImplementModel : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Setup.IImplementModel
    {
        /// <remarks/>
        [XmlElement("ImplementDefinition")]
        public ImplementDefinition _ImplementDefinition;

        [XmlAttribute]
        public string implementTypeRef;

        [XmlAttribute]
        public UInt16 implementModelId;

        private IImplementType _type;

    public SetupTypeImplementModel() {
            this.implementModelId = ((ushort)(0));
        }

        public SetupTypeImplementModel(System.Guid id, System.Guid hostID) :
                base(id, hostID)
        {
            this.implementModelId = ((ushort)(0));
        }

        [DisplayName("Implement Type")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IImplementType ImplementType {
            get {
                return this._type;
            }
            set {
                ModelUtil.CheckForNull(value, "ImplementType");
                this._type = value;
                this.implementTypeRef = ModelUtil.ToString(value.ID);
                SignalChange();
            }
        }

        [DisplayName("Implement Definition")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IImplementDefinition ImplementDefinition {
            get {
                return _ImplementDefinition;
            }
            set {
                throw new NotSupportedException();
            }
        }

        [DisplayName("Model ID")]
        [XmlIgnore]
        public int ModelID {
            get {
                return this.implementModelId;
            }
            set {
                if (0 > value)
                {
                    throw new ArgumentOutOfRangeException("ModelID");
                }
                if (value > ushort.MaxValue)
                {
                    throw new ArgumentOutOfRangeException("ModelID");
                }
                this.implementModelId = (ushort)value;
                SignalChange();
            }
        }

        internal static void Set(SetupTypeImplementModel dst,
            SetupTypeImplementModel src)
        {
            EntityReplicationNamedType.Set(dst, src);
            dst._type = src._type;
            dst._ImplementDefinition = src._ImplementDefinition;
            dst.implementModelId = src.implementModelId;
            dst.implementTypeRef = src.implementTypeRef;
        }

        internal static SetupTypeImplementModel Copy(IImplementModel src)
        {
            SetupTypeImplementModel dst = new SetupTypeImplementModel();
            Set(dst, (SetupTypeImplementModel)src);
            return dst;
        }

        public void SetReferences(ISetup setup)
        {
            ModelUtil.CheckForNull(setup, "setup");
            foreach (IImplementType t in setup.ImplementTypes)
            {
                if (t.ID == new Guid(implementTypeRef))
                {
                    this._type = t;
                    break;
                }
            }

            // Not currently supported and would break serialization output.
            this._ImplementDefinition = null;
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (this.ImplementType == null)
            {
                errors.Add(ModelUtil.MakeErrorString(this.ID.ToString(), "IImplementModel",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "ImplementType")));
                return false;
            }
            if (_ImplementDefinition != null) {
                errors.Add(ModelUtil.MakeErrorString(this.ID.ToString(), "IImplementModel.ImplementDefinition",
                    "The implement model definition is not supported."));
                return false;
            }
            return true;
        }
    }
}
