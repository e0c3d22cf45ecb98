using System;

using System.Xml.Serialization;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsRemoter.RCD_WrapCode;


namespace RallaRia.EIC.ModelsImpl.RCD
{
	[Serializable]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategory("code")]
	[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	public class ImplementOffsetsReceiverPoint : ReferencePointType, IReceiverPoint
	{
		private const int _verticalToCuttingEdgeOffsetRepTag = 212;

		[XmlElement]
		public VariableRepresentationValueType vrImplementVerticalReceiverToCuttingEdgeOffset;


		public ImplementOffsetsReceiverPoint() {}

		public ImplementOffsetsReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset) : base(inlineOffset, lateralOffset) {}


		#region Exposed properties

		[System.ComponentModel.DisplayName("Vertical to Cutting Edge Offset")]
		[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public VariableNumber VerticalToCuttingEdgeOffset
		{
			get {return ModelUtil.GetVariableNumber(vrImplementVerticalReceiverToCuttingEdgeOffset);}
			set
			{
				if (value != null) ModelUtil.CheckRep(value, _verticalToCuttingEdgeOffsetRepTag, "VerticalToCuttingEdgeOffset");

			
				ModelUtil.SaveRef(ref vrImplementVerticalReceiverToCuttingEdgeOffset, value);
			}
		}

		#endregion


		#region Helper methods

		internal static void Set(ImplementOffsetsReceiverPoint target, ImplementOffsetsReceiverPoint source)
		{
			ReferencePointType.Set(target, source);

			target.vrImplementVerticalReceiverToCuttingEdgeOffset = source.vrImplementVerticalReceiverToCuttingEdgeOffset;
		}

		internal static ImplementOffsetsReceiverPoint GetCopy(IReceiverPoint source)
		{
			ImplementOffsetsReceiverPoint retVal = new ImplementOffsetsReceiverPoint();
			ImplementOffsetsReceiverPoint.Set(retVal, (ImplementOffsetsReceiverPoint)source);
			return retVal;
		}

		#endregion


		#region IReferenceHolder Members

		public override void SetReferences()
		{
			base.SetReferences();
			ModelUtil.SetRepStaticData(vrImplementVerticalReceiverToCuttingEdgeOffset);
		}

		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			// Check parent IModelObject references

			if (!base.ValidateReferences(errors)) return false;

			// Optional reference

			if (vrImplementVerticalReceiverToCuttingEdgeOffset == null) return true;
			
			// Check references

			if (!ModelUtil.CheckRep(VerticalToCuttingEdgeOffset, _verticalToCuttingEdgeOffsetRepTag))
			{
				errors.Add(ModelUtil.GetErrorMsg("IReceiverPoint.VerticalToCuttingEdgeOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainId(VerticalToCuttingEdgeOffset), ModelUtil.GetRepTag(_verticalToCuttingEdgeOffsetRepTag))));
				return false;
			}

			return true;
		}

		#endregion
	}
}
