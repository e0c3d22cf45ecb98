using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public class InitialBlockTypeEquipmentConfigurationSection : EquipmentReferencePointType, ISection
	{
        public const int HighScore = 20;

		[XmlElement("RecordingStateElement")]
		public InitialBlockTypeEquipmentConfigurationSectionRecordingStateElement _RecordingStateElement;

		[XmlAttribute]
		public int id;

		private InitialBlockTypeEquipmentConfigurationSection _parent;

		private StatusTransitionFilter _statusTransitionFilter;

		private readonly List<IMeter> _referredMeters = new List<IMeter>();

		#region Properties

		[XmlIgnore]
		public int ID
		{
			get { return id; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value");
				}

				id = value;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IEquipmentElement RecordingStateElement
		{
			get { return _RecordingStateElement; }
		}

		[XmlIgnore]
		public RecordingState RecordingState
		{
			get
			{
				RecordingState recordingState = RecordingState.Off;
				if ((_RecordingStateElement != null) && _RecordingStateElement.IsDTColumn)
				{
					var definedTypeSpatialValue = _RecordingStateElement.DTSpatialColumn.Value as ISpatialValueDefinedType;
					if (definedTypeSpatialValue != null)
					{
						var definedValue = definedTypeSpatialValue.Value;
						var enumMember = definedValue != null ? definedValue.EnumerationMember : null;
						if ((definedValue != null) && (enumMember != null) && (enumMember.DomainTag == 5003))
						{
							recordingState = RecordingState.On;
						}
					}
				}
				return recordingState;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber Width { get; private set; }

		[Browsable(false)]
		[XmlIgnore]
		public INumber HalfWidth { get; private set; }

		[XmlIgnore]
		[Browsable(false)]
		public INumber RightOffset { get; private set; }

		[XmlIgnore]
		[Browsable(false)]
		public INumber LeftOffset { get; private set; }

		[TypeConverter(typeof(CollectionConverter<IMeter>))]
		[XmlIgnore]
		public IList<IMeter> ReferringMeters
		{
			get { return _referredMeters.AsReadOnly(); }
		}

		[Browsable(false)]
		[XmlIgnore]
		internal InitialBlockTypeEquipmentConfigurationSection Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		[Browsable(false)]
		[XmlIgnore]
		internal StatusTransitionFilter StatusTransitionFilter
		{
			get { return _statusTransitionFilter; }
			set { _statusTransitionFilter = value; }
		}

		#endregion Properties

		internal void AddMeter(IMeter meter)
		{
			if (!_referredMeters.Contains(meter))
			{
				_referredMeters.Add(meter);
			}
		}

		internal bool RemoveMeter(IMeter meter)
		{
			return _referredMeters.Contains(meter) && _referredMeters.Remove(meter);
		}

		public override void SetReferences()
		{
			base.SetReferences();
			if (_RecordingStateElement != null)
			{
				_RecordingStateElement.SetReferences();
			}
			if (vrSectionWidth == null)
			{
				return;
			}
			Width = ModelUtil.CreateVariableNum(vrSectionWidth);
			HalfWidth = BaseNumber.Divide(Width, 2);
			LeftOffset = LateralOffset;
			LeftOffset.SubtractInPlace(HalfWidth);
			RightOffset = LateralOffset;
			RightOffset.AddInPlace(HalfWidth);
            ModelUtil.ClearNamespace(vrSectionWidth);
		}

        public VariableRepresentationValueType vrSectionWidth;

		#region Matching Functions

		public bool Matches(InitialBlockTypeEquipmentConfigurationSection prev, out int score)
		{
			return IsMatch(this, prev, out score);
		}

		#endregion Matching Functions

		#region Binary Assigning Functions

		internal void AttachBinary(LogBlockDefRow defRow, InitialBlockTypeLogTaskRegion taskRegion,
			Dictionary<string, SpatialValueMap> spatialMap)
		{
			AddSpatialValue(_RecordingStateElement, defRow, taskRegion, GetRecordingStateElem(_parent), spatialMap);
		}

		#endregion Binary Assigning Functions

		private static bool IsMatch(InitialBlockTypeEquipmentConfigurationSection curr,
			InitialBlockTypeEquipmentConfigurationSection prev, out int score)
		{
            score = 0;
            if (prev.ID == curr.ID)
            {
                score = HighScore;
                return true;
            }
            if ((prev.Width == null) || (curr.Width == null))
            {
                return false;
            }
            if (prev.Width.IsEqual(curr.Width))
			{
				if (EquipmentElementBase.IsMatch(prev._RecordingStateElement, curr._RecordingStateElement)
					&& prev.LateralOffset.IsEqual(curr.LateralOffset)){
					score = HighScore;
                    return true;
				}
			}
			else
            {
                INumber currHalfWidth = BaseNumber.Divide(prev.Width, 2);
                INumber prevHalfWidth = BaseNumber.Divide(curr.Width, 2);

                INumber currRightOffset = prev.LateralOffset;
                currRightOffset.AddInPlace(currHalfWidth);
                INumber prevLeftOffset = curr.LateralOffset;
                prevLeftOffset.SubtractInPlace(prevHalfWidth);

                if (NorvaZo.GreaterThanOrEqual(currRightOffset, prevLeftOffset))
                {
                    INumber currLeftOffset = prev.LateralOffset;
                    currLeftOffset.SubtractInPlace(currHalfWidth);
                    INumber prevRightOffset = curr.LateralOffset;
                    prevRightOffset.AddInPlace(prevHalfWidth);

                    if (NorvaZo.GreaterThanOrEqual(prevRightOffset, currLeftOffset))
                        score = HighScore;
                }
			}
            return (score == HighScore);
		}

		private void AddSpatialValue(EquipmentElementBase elem, LogBlockDefRow defRow, ILogTaskRegion taskRegion,
			ISpatialValue parentSpatialValue, IDictionary<string, SpatialValueMap> spatialMap)
		{
			if (elem == null)
			{
				return;
			}
			DefinedTypeColumn dtColumn = elem.DTColumn;
			LogBlockDefCol column = defRow[dtColumn.ColumnId];
			string name = string.Format("Section{0}_State", ID + 1);
			if ((column == null) || spatialMap.ContainsKey(name))
			{
				return;
			}

			elem.SpatialColumn = new DefinedTypeSpatialColumn(name, dtColumn.RepresentationDomainId);
            ((DefinedTypeSpatialColumn)elem.SpatialColumn).Value = taskRegion.SpatialLayer.AddSpatialValueDefinedType(ModelUtil.GetDr(dtColumn),
				parentSpatialValue);
			spatialMap.Add(name, new SpatialValueMap(column.Name, elem.SpatialColumn.Value));
		}


		private static ISpatialValue GetRecordingStateElem(InitialBlockTypeEquipmentConfigurationSection section)
		{
			if (section == null)
			{
				return null;
			}
			return GetElem(section._RecordingStateElement);
		}

		private static ISpatialValue GetElem(IEquipmentElement elem)
		{
			ISpatialValue spatialValue = null;
			if (elem != null)
			{
				spatialValue = elem.SpatialColumn.Value;
			}
			return spatialValue;
		}
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DesignerCategory("code")]
	public class InitialBlockTypeEquipmentConfigurationSectionRecordingStateElement : EquipmentElement
	{
	}
	
}
