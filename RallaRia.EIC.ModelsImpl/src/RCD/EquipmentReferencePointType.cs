using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Tools.UI.Converters;
namespace RallaRia.EIC.ModelsImpl.RCD
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[System.ComponentModel.DesignerCategory("code")]	  
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class EquipmentReferencePointType : IEquipmentReferencePoint, ITargetStreamProcessor
	{
    [XmlElement]
    public VariableRepresentationValueType vrInlineOffset;

    [XmlElement]
    public VariableRepresentationValueType vrLateralOffset;

    [XmlElement]
    public VariableRepresentationValueType vrVerticalOffset;

    public EquipmentReferencePointType()
    {
    }

    public EquipmentReferencePointType(VariableNumber inlineOffset, VariableNumber lateralOffset)
    {
		ModelUtil.Require(inlineOffset,"inlineOffset");
		ModelUtil.Require(lateralOffset,"lateralOffset");
    InlineOffset = inlineOffset;
    LateralOffset = lateralOffset;
    }

	[XmlIgnore]
	[DisplayName("Inline Offset")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableNumber InlineOffset
    {
        get { 
			return ModelUtil.Unpack(vrInlineOffset);
        }
        set
		{
				ModelUtil.Require(value, "InlineOffset");
				ModelUtil.Set(ref vrInlineOffset, value);
		}
    }

	[XmlIgnore]
	[DisplayName("Lateral Offset")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableNumber LateralOffset
    {
        get { 
			return ModelUtil.Unpack(vrLateralOffset);
        }
        set
		{
				ModelUtil.Require(value, "LateralOffset");
				ModelUtil.Set(ref vrLateralOffset, value);
		}
    }

	[XmlIgnore]
	[DisplayName("Vertical Offset")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableNumber VerticalOffset
    {
        get { 
			return ModelUtil.Unpack(vrVerticalOffset);
        }
        set
		{
				ModelUtil.Set(ref vrVerticalOffset, value);
		}
    }

		internal static void ToSchema(EquipmentReferencePointType _obj, EquipmentReferencePointType obj)
		{
    _obj.vrInlineOffset = obj.vrInlineOffset;
    _obj.vrLateralOffset = obj.vrLateralOffset;
    _obj.vrVerticalOffset = obj.vrVerticalOffset;
		}
		internal static EquipmentReferencePointType ToSchema(IEquipmentReferencePoint obj)
		{
			EquipmentReferencePointType _obj = new EquipmentReferencePointType();
			ToSchema(_obj, (EquipmentReferencePointType)obj);
			return _obj;
		}

        public virtual void SetReferences()
        {
            ModelUtil.Prepare(vrInlineOffset);
            ModelUtil.Prepare(vrLateralOffset);
            ModelUtil.Prepare(vrVerticalOffset);
        }
        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }

}
