using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
namespace RallaRia.EIC.ModelsImpl.RCD
{
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
	[GeneratedCode("xsd", "2.0.50727.42")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class ImplementOffsets : IImplementOffsets, ITargetStreamProcessor
	{
		private const int _lenRepTag = 164;

		private const int _frontOffsetRepTag = 165;

		private const int _cuttingEdgeOffsetRepTag = 213;

		private const int _cpInlineOffsetRepTag = 169;

		private const int _cpLateralOffsetRepTag = 168;

		private const int _rcInlineOffsetRepTag = 209;

		private const int _rcLateralOffsetRepTag = 210;

		private const int _rpInlineOffsetRepTag = 172;

		private const int _rpLateralOffsetRepTag = 173;

		[XmlElement]
		public VariableRepresentationValueType vrImplementLength;

		[XmlElement("ControlPoint")]
		public ReferencePointType _ControlPoint;

		[XmlElement]
		public VariableRepresentationValueType vrImplementFrontOffset;

		[XmlElement("ReceiverPoint")]
		public ImplementOffsetsReceiverPoint _ReceiverPoint;

		[XmlElement("RearConnectionPointOffset")]
		public ReferencePointType _RearConnectionPointOffset;

		[XmlElement]
		public VariableRepresentationValueType vrImplementVerticalCuttingEdgeToGroundOffset;

		public ImplementOffsets()
		{
		}

		[DisplayName("Implement Length")]
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber Length
		{
			get
			{
				return ModelUtil.GetValue(this.vrImplementLength);
			}
			set
			{
				ModelUtil.CheckNotNull(value, "Length");
				ModelUtil.CheckRepDomain(value, _lenRepTag, "Length");
				ModelUtil.SetValue(ref this.vrImplementLength, value);
			}
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Implement Front Offset")]
		[XmlIgnore]
		public VariableNumber FrontOffset
		{
			get
			{
				return ModelUtil.GetValue(this.vrImplementFrontOffset);
			}
			set
			{
				ModelUtil.CheckNotNull(value, "FrontOffset");
				ModelUtil.CheckRepDomain(value, _frontOffsetRepTag, "FrontOffset");
				ModelUtil.SetValue(ref this.vrImplementFrontOffset, value);
			}
		}

		[DisplayName("Implement Vertical Cutting Edge to Ground Offset")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public VariableNumber VerticalCuttingEdgeToGroundOffset
		{
			get
			{
				return ModelUtil.GetValue(this.vrImplementVerticalCuttingEdgeToGroundOffset);
			}
			set
			{
				if ((object)value != null)
				{
					ModelUtil.CheckRepDomain(value, _cuttingEdgeOffsetRepTag, "VerticalCuttingEdgeToGroundOffset");
				}
				ModelUtil.SetValue(ref this.vrImplementVerticalCuttingEdgeToGroundOffset, value);
			}
		}

		[DisplayName("Control Reference Point")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public IReferencePoint ControlPoint
		{
			get
			{
				return this._ControlPoint;
			}
			set
			{
				ModelUtil.CheckNotNull(value, "ControlPoint");
				ModelUtil.CheckRepDomain(value.InlineOffset, _cpInlineOffsetRepTag, "ControlPoint");
				ModelUtil.CheckRepDomain(value.LateralOffset, _cpLateralOffsetRepTag, "ControlPoint");
				_ControlPoint = ReferencePointType.Create(value);
			}
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Rear Connection Reference Point Offset")]
		[XmlIgnore]
		public IReferencePoint RearConnectionPointOffset
		{
			get
			{
				return this._RearConnectionPointOffset;
			}
			set
			{
				if (value != null)
				{
					ModelUtil.CheckRepDomain(value.InlineOffset, _rcInlineOffsetRepTag, "RearConnectionPointOffset");
					ModelUtil.CheckRepDomain(value.LateralOffset, _rcLateralOffsetRepTag, "RearConnectionPointOffset");
				}
				this._RearConnectionPointOffset = ReferencePointType.Create(value);
			}
		}

		[XmlIgnore]
		[DisplayName("Receiver Reference Point")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IReceiverPoint ReceiverPoint
		{
			get
			{
				return this._ReceiverPoint;
			}
			set
			{
				if (value != null)
				{
					ModelUtil.CheckRepDomain(((IReferencePoint)value).InlineOffset, _rpInlineOffsetRepTag, "ReceiverPoint");
					ModelUtil.CheckRepDomain(((IReferencePoint)value).LateralOffset, _rpLateralOffsetRepTag, "ReceiverPoint");
				}
				this._ReceiverPoint = ImplementOffsetsReceiverPoint.Create(value);
			}
		}

		internal static void Copy(ImplementOffsets target, ImplementOffsets source)
		{
			target._ControlPoint = source._ControlPoint;
			target._RearConnectionPointOffset = source._RearConnectionPointOffset;
			target._ReceiverPoint = source._ReceiverPoint;
			target.vrImplementFrontOffset = source.vrImplementFrontOffset;
			target.vrImplementLength = source.vrImplementLength;
			target.vrImplementVerticalCuttingEdgeToGroundOffset = source.vrImplementVerticalCuttingEdgeToGroundOffset;
		}

		internal static ImplementOffsets Create(IImplementOffsets implementOffsets)
		{
			ImplementOffsets result = new ImplementOffsets();
			ImplementOffsets.Copy(result, (ImplementOffsets)implementOffsets);
			return result;
		}

		public void SetReferences()
		{
			if (this._ControlPoint != null)
			{
				this._ControlPoint.SetReferences();
			}
			if (this._RearConnectionPointOffset != null)
			{
				this._RearConnectionPointOffset.SetReferences();
			}
			if (this._ReceiverPoint != null)
			{
				this._ReceiverPoint.SetReferences();
			}
			ModelUtil.SetReferences(this.vrImplementFrontOffset);
			ModelUtil.SetReferences(this.vrImplementLength);
			ModelUtil.SetReferences(this.vrImplementVerticalCuttingEdgeToGroundOffset);
		}

		public bool ValidateReferences(ICollection<string> errors)
		{
			if (this.vrImplementLength == null)
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets", string.Format(ModelsImpl.ParamIsNullErrorFmt, "Length")));
				return false;
			}
			if (this.vrImplementFrontOffset == null)
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets", string.Format(ModelsImpl.ParamIsNullErrorFmt, "FrontOffset")));
				return false;
			}
			if (this._ControlPoint == null)
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ControlPoint")));
				return false;
			}
			if (!ModelUtil.IsValidRepDomain(this.Length, _lenRepTag))
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets.Length", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.Length), ModelUtil.GetExpectedRepDomainId(_lenRepTag))));
				return false;
			}
			if (!ModelUtil.IsValidRepDomain(this.FrontOffset, _frontOffsetRepTag))
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets.FrontOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.FrontOffset), ModelUtil.GetExpectedRepDomainId(_frontOffsetRepTag))));
				return false;
			}
			if (this.vrImplementVerticalCuttingEdgeToGroundOffset != null && !ModelUtil.IsValidRepDomain(this.VerticalCuttingEdgeToGroundOffset, _cuttingEdgeOffsetRepTag))
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets.VerticalCuttingEdgeToGroundOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.VerticalCuttingEdgeToGroundOffset), ModelUtil.GetExpectedRepDomainId(_cuttingEdgeOffsetRepTag))));
				return false;
			}
			if (!ModelUtil.IsValidRepDomain(this.ControlPoint.InlineOffset, _cpInlineOffsetRepTag))
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets.ControlPoint.InlineOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.ControlPoint.InlineOffset), ModelUtil.GetExpectedRepDomainId(_cpInlineOffsetRepTag))));
				return false;
			}
			if (!ModelUtil.IsValidRepDomain(this.ControlPoint.LateralOffset, _cpLateralOffsetRepTag))
			{
				errors.Add(ModelUtil.FormatError("IImplementOffsets.ControlPoint.LateralOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.ControlPoint.LateralOffset), ModelUtil.GetExpectedRepDomainId(_cpLateralOffsetRepTag))));
				return false;
			}
			if (this._RearConnectionPointOffset != null)
			{
				if (!ModelUtil.IsValidRepDomain(this.RearConnectionPointOffset.InlineOffset, _rcInlineOffsetRepTag))
				{
					errors.Add(ModelUtil.FormatError("IImplementOffsets.RearConnectionPointOffset.InlineOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.RearConnectionPointOffset.InlineOffset), ModelUtil.GetExpectedRepDomainId(_rcInlineOffsetRepTag))));
					return false;
				}
				if (!ModelUtil.IsValidRepDomain(this.RearConnectionPointOffset.LateralOffset, _rcLateralOffsetRepTag))
				{
					errors.Add(ModelUtil.FormatError("IImplementOffsets.RearConnectionPointOffset.LateralOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.RearConnectionPointOffset.LateralOffset), ModelUtil.GetExpectedRepDomainId(_rcLateralOffsetRepTag))));
					return false;
				}
			}
			if (this._ReceiverPoint != null)
			{
				if (!ModelUtil.IsValidRepDomain(((IReferencePoint)this.ReceiverPoint).InlineOffset, _rpInlineOffsetRepTag))
				{
					errors.Add(ModelUtil.FormatError("IImplementOffsets.ReceiverPoint.InlineOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(((IReferencePoint)this.ReceiverPoint).InlineOffset), ModelUtil.GetExpectedRepDomainId(_rpInlineOffsetRepTag))));
					return false;
				}
				if (!ModelUtil.IsValidRepDomain(((IReferencePoint)this.ReceiverPoint).LateralOffset, _rpLateralOffsetRepTag))
				{
					errors.Add(ModelUtil.FormatError("IImplementOffsets.ReceiverPoint.LateralOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(((IReferencePoint)this.ReceiverPoint).LateralOffset), ModelUtil.GetExpectedRepDomainId(_rpLateralOffsetRepTag))));
					return false;
				}
			}
			if (!this._ControlPoint.ValidateReferences(errors))
			{
				return false;
			}
			if (this._RearConnectionPointOffset != null && !this._RearConnectionPointOffset.ValidateReferences(errors))
			{
				return false;
			}
			if (this._ReceiverPoint != null && !this._ReceiverPoint.ValidateReferences(errors))
			{
				return false;
			}
			return true;
		}
	}
}
