namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System.Collections.Generic;
    using System.ComponentModel;    // For Type Converters
    using System.Xml.Serialization;
    using RallaRia.EIC.Tools.UI;
    using RallaRia.EIC.ModelsImpl.DataModels;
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
                return ModelUtil.CreateDefinedTypeVal(this.dtFunctionType);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "FunctionType");
                ModelUtil.VerifyRepresentation(value, _fnTypeRepTag, "FunctionType");
                ModelUtil.SetType(ref this.dtFunctionType, value);
            }
        }

        [DisplayName("Function Action")]
        [XmlIgnore()]
        public DefinedTypeValue FunctionAction
        {
            get
            {
                return ModelUtil.CreateDefinedTypeVal(this._Item as DefinedTypeRepresentationValue);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "FunctionAction");
                ModelUtil.VerifyRepresentation(value, _fnActionRepTags,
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
                return ModelUtil.CreateVariableNum(this._Item as VariableRepresentationValueType);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "FunctionValue");
                ModelUtil.VerifyRepresentation(value, _fnValueRepTags,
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
                    this._Item = ModelUtil.CreateVariableVal(this.FunctionValue);
                    return;
                }
                this._Item = ModelUtil.CreateDefinedTypeVal(this.FunctionAction);
            }
        }
        
        #endregion
        
        #region -IValidator-
        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            if (this.dtFunctionType == null)
            {
                errors.Add
                    (ModelUtil.FormValidationError("IFunctionDefinition",
                        string.Format(ModelsImpl.ParamIsNullErrorFmt, "FunctionType")));
                return false;
            }
            if (this._Item == null)
            {
                errors.Add(ModelUtil.FormValidationError("IFunctionDefinition",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "FunctionAction/FunctionValue")));
                return false;
            }
            if (!ModelUtil.RepresentationMatches(this.FunctionType, _fnTypeRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IFunctionDefinition.FunctionType",
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                    ModelUtil.GetRepDomainId(this.FunctionType), 
                    ModelUtil.GetRepDomainId(_fnTypeRepTag))));
                return false;
            }
            if (this._Item is VariableRepresentationValueType)
            {
                // Function Value is the item
                if ( !ModelUtil.RepresentationMatches(this.FunctionValue, _fnValueRepTags) )
                {
                    errors.Add(ModelUtil.FormValidationError("IFunctionDefinition.FunctionValue",
                        string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.FunctionValue),
                        ModelUtil.GetRepDomainIDs(_fnValueRepTags, '/'))));
                    return false;
                }
            }
            else if (this._Item is DefinedTypeRepresentationValue)
            {
                // Function Action is the item
                if ( !ModelUtil.RepresentationMatches(this.FunctionAction, _fnActionRepTags) )
                {
                    errors.Add(ModelUtil.FormValidationError("IFunctionDefinition.FunctionAction",
                        string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.FunctionAction), 
                        ModelUtil.GetRepDomainIDs(_fnActionRepTags, '/'))));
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
                this._Item = ModelUtil.CreateVariableVal((VariableNumber)value);
            }
            else
            {
                this._Item = ModelUtil.CreateDefinedTypeVal((DefinedTypeValue)value);
            }
        }
    }
}
