using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;

using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ReferencePointType : IReferencePoint, IEntityProcessor
    {
        #region Fields

        public VariableRepresentationValueType vrLateralOffset;

        public VariableRepresentationValueType vrInlineOffset;

        #endregion
        #region Public

        /// <remarks/>
        public ReferencePointType() 
        {
        }

        /// <remarks/>
        public ReferencePointType(VariableNumber inlineOffset, VariableNumber lateralOffset)
        {
            this.InlineOffset = inlineOffset;
            this.LateralOffset = lateralOffset;
        }


        /// <remarks/>
        [DisplayName("Inline Offset")]
        [XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber InlineOffset
        {
            get { return ModelUtil.CreateVariableNum(vrInlineOffset); }
            set 
            {
                ModelUtil.VerifyNotNull(value, "InlineOffset");
                ModelUtil.SetType(ref vrInlineOffset, value); 
            }
        }

        /// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Lateral Offset")]
        public VariableNumber LateralOffset
        {
            get { return ModelUtil.CreateVariableNum(vrLateralOffset); }
            set 
            {
                ModelUtil.VerifyNotNull(value, "LateralOffset");
                ModelUtil.SetType(ref vrLateralOffset, value); 
            }
        }

        #endregion
         
        #region Internal

        internal static void Set(ReferencePointType toSet, ReferencePointType toCopy)
        {
            toSet.vrInlineOffset = toCopy.vrInlineOffset;
            toSet.vrLateralOffset = toCopy.vrLateralOffset;
        }

        internal static ReferencePointType Create(IReferencePoint point)
        {
            ReferencePointType newValue = new ReferencePointType();
            Set(newValue, (ReferencePointType)point);
            return newValue;
        }

        #endregion

        #region IEntityProcessor

        public virtual void SetReferences()
        {
            ModelUtil.ClearNamespace(vrInlineOffset);
            ModelUtil.ClearNamespace(vrLateralOffset);
        }

        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion
    }
}
