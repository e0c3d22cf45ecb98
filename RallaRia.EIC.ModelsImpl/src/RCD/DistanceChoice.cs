using System;
using System.Xml.Serialization;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsRemoter.RCD_WrapCode;


namespace RallaRia.EIC.ModelsImpl.RCD
{
	[Serializable]
	[XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.DesignerCategory("code")]
	[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class DistanceChoice : IDistanceChoice, ITargetStreamProcessor
	{
		[XmlElement("vrDistance", typeof(VariableRepresentationValueType))]
		[XmlElement("RowDistance", typeof(DistanceChoiceRowDistance))]
		public object _Item;

		[XmlAttribute]
		public bool useRows;


		public DistanceChoice() {}


		#region Exposed methods


		[XmlIgnore]
		[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber Distance
		{
			get {return ModelUtil.GetVariableNumber(_Item as VariableRepresentationValueType);}
			set {ModelUtil.CheckNull(value, "Distance"); _Item = ModelUtil.GetRepValue(value); useRows = false;}
		}

		[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		[System.ComponentModel.DisplayName("Row Distance")]
		public IRowDistance RowDistance
		{
			get {return _Item as DistanceChoiceRowDistance;}
			set {ModelUtil.CheckNull(value, "RowDistance"); _Item = DistanceChoiceRowDistance.GetCopy(value); useRows = true;}
		}

		[System.ComponentModel.DisplayName("Use Row Distance")]
		[XmlIgnore]
		public bool UseRowDistance {get {return useRows;}}


		#endregion


		#region Helper methods

		internal static void Set(DistanceChoice target, DistanceChoice source)
		{
			target._Item = source._Item;
			target.useRows = source.useRows;
		}

		internal static DistanceChoice GetCopy(IDistanceChoice source)
		{
			DistanceChoice retVal = new DistanceChoice();
			DistanceChoice.Set(retVal, (DistanceChoice)source);
			return retVal;
		}

		#endregion


		#region IReferenceHolder implementation

		public void SetReferences()
		{
			if (_Item == null) return;

			// Set references

			if (useRows)
			{
				((DistanceChoiceRowDistance)_Item).SetReferences();
			}
			else
			{
				VariableRepresentationValueType distance = _Item as VariableRepresentationValueType;
				if (distance == null) return;
				ModelUtil.SetRepStaticData(distance);
				_Item = distance;
			}
		}

		public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			if (useRows && RowDistance != null && !((DistanceChoiceRowDistance)RowDistance).ValidateReferences(errors)) return false;

			// Check required references
			
			if (!useRows && Distance == null)
			{
				errors.Add(ModelUtil.GetErrorMsg("IDistanceChoice", string.Format(ModelsImpl.ParamIsNullErrorFmt, "Distance")));
				return false;
			}
	
			if (useRows && RowDistance == null)
			{
				errors.Add(ModelUtil.GetErrorMsg("IDistanceChoice", string.Format(ModelsImpl.ParamIsNullErrorFmt, "RowDistance")));
				return false;
			}

			return true;
		}

		#endregion
	}
}
