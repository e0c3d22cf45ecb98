namespace RallaRia.EIC.ModelsImpl.RCD
{
    using System.Collections.Generic;
    using System.ComponentModel;    // For Type Converters
    using System.Xml.Serialization;
    using RallaRia.EIC.Tools.UI;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.RepresentationSystem;
    
    
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public abstract class FunctionDefinition : ITargetStreamProcessor
    {
        #region Fields

        private const int _fnTypeRepTag = 1019;
        private static int[] _fnValueRepTags = new int[]
            {159, 
            207};
        
        private static int[] _fnActionRepTags = new int[]
            {1020,
            1021,
            1022,
            1023,
            1024,
            1029};
        
        [XmlElement()]
        public DefinedTypeRepresentationValue dtFunctionType;
        
        [XmlElement("vrFunctionValue", typeof(VariableRepresentationValueType))]
        [XmlElement("dtFunctionAction", typeof(DefinedTypeRepresentationValue))]
        public object _Item;

        #endregion Fields

        #region Constructors

        protected FunctionDefinition()
        {
        }

        #endregion Constructors

        #region Properties

        [XmlIgnore()]
        [DisplayName("Function Type")]
        public DefinedTypeValue FunctionType
        {
            get
            {
                return ModelUtil.DeserializeDefinedTypeRep(this.dtFunctionType);
            }
            set
            {
                ModelUtil.CheckParamIsNotNull(value, "FunctionType");
                ModelUtil.CheckForValidRep(value, _fnTypeRepTag, "FunctionType");
                ModelUtil.Set(ref this.dtFunctionType, value);
            }
        }

        [DisplayName("Function Action")]
        [XmlIgnore()]
        public DefinedTypeValue FunctionAction
        {
            get
            {
                return ModelUtil.DeserializeDefinedTypeRep(this._Item as DefinedTypeRepresentationValue);
            }
            set
            {
                ModelUtil.CheckParamIsNotNull(value, "FunctionAction");
                ModelUtil.CheckForValidRep(value, _fnActionRepTags,
                    "FunctionAction");
                this.SetFunctionValue(value);
            }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Function Value")]
        [XmlIgnore()]
        public VariableNumber FunctionValue
        {
            get
            {
                return ModelUtil.DeserializeVariableRep(this._Item as VariableRepresentationValueType);
            }
            set
            {
                ModelUtil.CheckParamIsNotNull(value, "FunctionValue");
                ModelUtil.CheckForValidRep(value, _fnValueRepTags,
                    "FunctionValue");
                this.SetFunctionValue(value);
            }
        }
        #endregion Properties

        #region -ITargetStreamProcessor-
        
        public virtual void SetReferences()
        {
            if (this._Item != null)
            {
                if (this._Item is VariableRepresentationValueType)
                {
                    this._Item = ModelUtil.SerializeVariableRep(this.FunctionValue);
                    return;
                }
                this._Item = ModelUtil.SerializeDefinedTypeRep(this.FunctionAction);
            }
        }
        
        #endregion
        
        #region -IValidator-
        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            if (this.dtFunctionType == null)
            {
                errors.Add
                    (ModelUtil.BuildErrorString("IFunctionDefinition",
                        string.Format(ModelsImpl.ParamIsNullErrorFmt, "FunctionType")));
                return false;
            }
            if (this._Item == null)
            {
                errors.Add(ModelUtil.BuildErrorString("IFunctionDefinition",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "FunctionAction/FunctionValue")));
                return false;
            }
            if (!ModelUtil.CheckForValidRep(this.FunctionType, _fnTypeRepTag))
            {
                errors.Add(ModelUtil.BuildErrorString("IFunctionDefinition.FunctionType",
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                    ModelUtil.GetRepDomainId(this.FunctionType), 
                    ModelUtil.RepValues2String(_fnTypeRepTag))));
                return false;
            }
            if (this._Item is VariableRepresentationValueType)
            {
                // Function Value is the item
                if ( !ModelUtil.CheckForValidRep(this.FunctionValue, 
                    _fnValueRepTags) )
                {
                    errors.Add(ModelUtil.BuildErrorString("IFunctionDefinition.FunctionValue",
                        string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.FunctionValue),
                        ModelUtil.RepValues2String(_fnValueRepTags, '/'))));
                    return false;
                }
            }
            else if (this._Item is DefinedTypeRepresentationValue)
            {
                // Function Action is the item
                if ( !ModelUtil.CheckForValidRep(this.FunctionAction, 
                    _fnActionRepTags) )
                {
                    errors.Add(ModelUtil.BuildErrorString("IFunctionDefinition.FunctionAction",
                        string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.FunctionAction), 
                        ModelUtil.RepValues2String(_fnActionRepTags, '/'))));
                    return false;
                }
            }
            return true;
        }
        #endregion -IValidator-
        
        protected static void Set(FunctionDefinition toSet,
            FunctionDefinition toCopy)
        {
            toSet.dtFunctionType = toCopy.dtFunctionType;
            toSet._Item = toCopy._Item;
        }

        protected void SetFunctionValue(object value)
        {
            if (value is VariableNumber)
            {
                this._Item = ModelUtil.SerializeVariableRep((VariableNumber)value);
            }
            else
            {
                this._Item = ModelUtil.SerializeDefinedTypeRep((DefinedTypeValue)value);
            }
        }
    }
}
