#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
	using System;
	using System.Xml.Serialization;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.Schema;
	using RallaRia.EIC.Models;
	using RallaRia.EIC.Models.RCD.Setup;
	using RallaRia.EIC.ModelsImpl;
	using RallaRia.RepresentationSystem;
	

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.DesignerCategory("code")]
	[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class ImplementOffsetsReceiverPoint : ReferencePointType, IReceiverPoint
	{
        const int VerticalToCuttingEdgeOffsetRepTag = 212;
        
        public VariableRepresentationValueType vrImplementVerticalReceiverToCuttingEdgeOffset;
        
        public ImplementOffsetsReceiverPoint()
        {
        }
        public ImplementOffsetsReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset)
            : base(inlineOffset, lateralOffset)
        {
        }
///////////////////////////////////////////////////////////////////////////////////////////////////////
        #region properties
        #region IReceiverPoint Members

        /// <remarks/>
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber VerticalToCuttingEdgeOffset
        {
            get
            {
                return(ModelUtil.CreateVariableNum(vrImplementVerticalReceiverToCuttingEdgeOffset));
            }
            set
            {
                if( value != null )
                    ModelUtil.VerifyRepresentation( value, VerticalToCuttingEdgeOffsetRepTag, "VerticalToCuttingEdgeOffset" );
                ModelUtil.SetType( ref vrImplementVerticalReceiverToCuttingEdgeOffset, value );
            }
        }
        #endregion
        #endregion
///////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Clone methods

        internal static ImplementOffsetsReceiverPoint Create(IReceiverPoint point)
        {
            // If you add additional variable references, make sure you do a deep copy of them!
            return((ImplementOffsetsReceiverPoint)((ImplementOffsetsReceiverPoint)point).MemberwiseClone());
        }

        #endregion
///////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Methods
        /// <summary>
        /// Called after the object has been deserialized. Performs post-deserialization initialization.
        /// </summary>
        public override void SetReferences()
        {
            base.SetReferences();
            ModelUtil.ClearNamespace( vrImplementVerticalReceiverToCuttingEdgeOffset );
        }

        /// <summary>
        /// Validates that all external object references within this display element are defined (external references are properties with "ref" in the name).
        /// If any of the references are not defined or could not be validated for some reason, false is returned and the error/s are returned in the error list.
        /// If all external object references are valid, true is returned.
        /// </summary>
        /// <param name="errors">the list of errors produced during validation.</param>
        /// <returns>true if all external references are valid.</returns>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            if(!base.ValidateReferences(errors))
                return(false);

            if(vrImplementVerticalReceiverToCuttingEdgeOffset!=null && !ModelUtil.RepresentationMatches(VerticalToCuttingEdgeOffset,VerticalToCuttingEdgeOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IReceiverPoint.VerticalToCuttingEdgeOffset",string.Format(Strings.InvalidRepDomainIdErrorFmt,ModelUtil.GetRepDomainId(VerticalToCuttingEdgeOffset),ModelUtil.GetRepDomainId(VerticalToCuttingEdgeOffsetRepTag))));
                return(false);
            }


            return(true);
        }
        #endregion
	}
}

#pragma warning restore 1591
