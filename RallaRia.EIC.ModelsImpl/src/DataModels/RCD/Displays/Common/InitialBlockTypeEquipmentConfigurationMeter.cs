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
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[Serializable]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class InitialBlockTypeEquipmentConfigurationMeter : IMeter, ILocalEntity, IEntityProcessor
	{
		[XmlElement("ControlElement")]
		public InitialBlockTypeEquipmentConfigurationMeterControlElement _ControlElement;

		[XmlElement("TargetElement")]
		public InitialBlockTypeEquipmentConfigurationMeterTargetElement _TargetElement;

		[XmlElement("MeasuredElement")]
		public InitialBlockTypeEquipmentConfigurationMeterMeasuredElement _MeasuredElement;

		[XmlElement("MeteredElement")]
		public InitialBlockTypeEquipmentConfigurationMeterMeteredElement _MeteredElement;

		[XmlElement("SectionRef")]
		public InitialBlockTypeEquipmentConfigurationMeterSectionRef[] _SectionRef;

		public DefinedTypeRepresentationColumn dtSensorStatus;

		[XmlAttribute]
		public int id;

		[XmlAttribute]
		public string harvestCalibrationId;

		private InitialBlockTypeEquipmentConfigurationMeter _parent;

		private ILogOperation _logOperation;

		private readonly List<ISection> _sections = new List<ISection>();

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

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public IEquipmentElement ControlElement
		{
			get { return _ControlElement; }
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public IEquipmentElement TargetElement
		{
			get { return _TargetElement; }
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public IMeasuredElement MeasuredElement
		{
			get { return _MeasuredElement; }
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public IEquipmentElement MeteredElement
		{
			get { return _MeteredElement; }
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[Browsable(false)]
		[XmlIgnore]
        internal IEquipmentElement FirstRateElement
        {
            get { return MeasuredElement ?? MeteredElement ?? ControlElement ?? TargetElement; }
        }

		[TypeConverter(typeof(CollectionConverter<IEquipmentElement>))]
		[XmlIgnore]
		[Browsable(false)]
		internal IList<IEquipmentElement> RateElements
		{
			get
			{
				List<IEquipmentElement> result = new List<IEquipmentElement>();
				AddNonNullElement(result, ControlElement);
				AddNonNullElement(result, MeasuredElement);
				AddNonNullElement(result, MeteredElement);
				AddNonNullElement(result, TargetElement);
				return result;
			}
		}

		[TypeConverter(typeof(CollectionConverter<ISection>))]
		[XmlIgnore]
		public IList<ISection> Sections
		{
			get { return _sections.AsReadOnly(); }
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public DefinedTypeColumn SensorStatus
		{
			get { return ModelUtil.CreateDefinedTypeCol(dtSensorStatus); }
		}

		[XmlIgnore]
		public bool HasRates { get; private set; }

		[Browsable(false)]
		[XmlIgnore]
		internal InitialBlockTypeEquipmentConfigurationMeter Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		#endregion Properties

		#region IEntityServer Implementation

		public void SetReferences()
		{
			throw new NotSupportedException();
		}

		public void SetReferences(IList<ISection> sections)
		{
			if (_SectionRef != null)
			{
				foreach (var sectionRef in _SectionRef)
				{
					foreach (var section in sections)
					{
						if (sectionRef.idRef == section.ID)
						{
							((InitialBlockTypeEquipmentConfigurationSection) section).AddMeter(this);
							_sections.Add(section);
							break;
						}
					}
				}
			}

			if (_ControlElement != null)
				_ControlElement.SetReferences();

			if (_MeasuredElement != null)
				_MeasuredElement.SetReferences();
			if (_MeteredElement != null)
				_MeteredElement.SetReferences();
			if (_TargetElement != null)
				_TargetElement.SetReferences();
			HasRates = HasValidRates();
            ModelUtil.ClearNamespace(dtSensorStatus);
		}

		public bool ValidateReferences(ICollection<string> errors)
		{
			return true;
		}

		#endregion IEntityServer Implementation

		internal bool Matches(InitialBlockTypeEquipmentConfigurationMeter prev, out int score)
		{
			return IsMatch(this, prev, out score);
		}

		internal void AttachBinary(LogBlockDefRow defRow, InitialBlockTypeLogTaskRegion taskRegion,
			Dictionary<string, SpatialValueMap> spatialMap)
		{
			AddSpatialValue(_ControlElement, defRow, taskRegion, GetControlSpatialValue(_parent), spatialMap);
			AddSpatialValue(_MeasuredElement, defRow, taskRegion, GetMeasuredSpatialValue(_parent), spatialMap);
			AddSpatialValue(_MeteredElement, defRow, taskRegion, GetMeteredSpatialValue(_parent), spatialMap);
			AddSpatialValue(_TargetElement, defRow, taskRegion, GetTargetSpatialValue(_parent), spatialMap);
		}

		[XmlIgnore]
		internal ILogOperation LogOperation
		{
			get { return _logOperation; }
			set { _logOperation = value; }
		}

		private bool HasValidRates()
		{
			foreach (EquipmentElementBase elem in RateElements)
			{
				if (!elem.IsValid)
				{
					return false;
				}
			}
			return true;
		}

		private static bool IsMatch(InitialBlockTypeEquipmentConfigurationMeter curr,
			InitialBlockTypeEquipmentConfigurationMeter prev, out int score)
		{
			score = 0;
			if (EquipmentElementBase.IsMatch(prev._ControlElement, curr._ControlElement))
			{
				score++;
			}
			else
			{
				score = 0;
				return false;
			}

			if (EquipmentElementBase.IsMatch(prev._MeasuredElement, curr._MeasuredElement))
			{
				score += 2;
			}
			else
			{
				score = 0;
				return false;
			}
			if (EquipmentElementBase.IsMatch(prev._MeteredElement, curr._MeteredElement))
			{
				score += 2;
			}
			else
			{
				score = 0;
				return false;
			}
			if (EquipmentElementBase.IsMatch(prev._TargetElement, curr._TargetElement))
			{
				score += 2;
			}
			else
			{
				score = 0;
				return false;
			}

			if (prev.ID == curr.ID)
			{
				score += 5;
			}
			return (score == 12);
		}


		private static void AddSpatialValue(EquipmentElementBase elem, LogBlockDefRow defRow,
			ILogTaskRegion taskRegion, ISpatialValue parentSpatialValue, IDictionary<string, SpatialValueMap> spatialMap)
		{
			if (elem == null)
			{
				return;
			}

			LogBlockDefCol column;
			DefinedTypeColumn dtColumn = null;
			RallaRia.RepresentationSystem.VariableRepresentationColumn vrColumn = null;
			if (elem.IsVRColumn)
			{
				vrColumn = elem.VRColumn;
				column = defRow[vrColumn.ColumnId];
			}
			else
			{
				dtColumn = elem.DTColumn;
				column = defRow[dtColumn.ColumnId];
			}
			if ((column != null) && !spatialMap.ContainsKey(column.Name))
			{
				if (vrColumn != null)
				{
					var uom = ModelUtil.GetUom(vrColumn);
					var vr = ModelUtil.GetVr(vrColumn);
					if ((uom != null) && (vr != null))
					{
						elem.SpatialColumn = new VariableRepresentationSpatialColumn(column.Name,
							vrColumn.SourceUnitOfMeasureDomainId, vrColumn.RepresentationDomainId);
                        ((VariableRepresentationSpatialColumn)elem.SpatialColumn).Value = taskRegion.SpatialLayer.AddSpatialValueRepresentationNumber(vr, uom, uom, parentSpatialValue);
					}
				}
				else
				{
					var dr = ModelUtil.GetDr(dtColumn);
					if (dr != null)
					{
						elem.SpatialColumn = new DefinedTypeSpatialColumn(column.Name, dtColumn.RepresentationDomainId);
					    ((DefinedTypeSpatialColumn)elem.SpatialColumn).Value = taskRegion.SpatialLayer.AddSpatialValueDefinedType(dr, parentSpatialValue);
					}
				}
				if (elem.SpatialColumn.Value != null)
				{
					elem.ApplyLatency();
					spatialMap.Add(column.Name, new SpatialValueMap(column.Name, elem.SpatialColumn.Value));
				}
			}
		}

		#region Public Static Methods

		public static ISpatialValue GetControlSpatialValue(InitialBlockTypeEquipmentConfigurationMeter meter)
		{
			if (meter == null)
			{
				return null;
			}
			return GetSpatialValue(meter._ControlElement);
		}

		public static ISpatialValue GetMeasuredSpatialValue(InitialBlockTypeEquipmentConfigurationMeter meter)
		{
			if (meter == null)
			{
				return null;
			}
			return GetSpatialValue(meter._MeasuredElement);
		}

		public static ISpatialValue GetMeteredSpatialValue(InitialBlockTypeEquipmentConfigurationMeter meter)
		{
			if (meter == null)
			{
				return null;
			}
			return GetSpatialValue(meter._MeteredElement);
		}

		public static ISpatialValue GetTargetSpatialValue(InitialBlockTypeEquipmentConfigurationMeter meter)
		{
			if (meter == null)
			{
				return null;
			}
			return GetSpatialValue(meter._TargetElement);
		}

		private static ISpatialValue GetSpatialValue(IEquipmentElement elem)
		{
			ISpatialValue spatialValue = null;
			if (elem != null)
			{
				spatialValue = elem.SpatialColumn.Value;
			}
			return spatialValue;
		}

		private static void AddNonNullElement(ICollection<IEquipmentElement> elements, IEquipmentElement element)
		{
			if (element != null)
			{
				elements.Add(element);
			}
		}

		#endregion Public Static Methods
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DesignerCategory("code")]
	public class InitialBlockTypeEquipmentConfigurationMeterControlElement : EquipmentElement
	{
	}

	[Serializable]
	[DesignerCategory("code")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	public class InitialBlockTypeEquipmentConfigurationMeterTargetElement : EquipmentElement
	{
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DesignerCategory("code")]
	public class InitialBlockTypeEquipmentConfigurationMeterMeasuredElement : EquipmentElement, IMeasuredElement, IEquipmentElement
	{
		[XmlElement("Turnout")]
		public VariableRepresentationValueType _Turnout;

		[XmlAttribute]
		public double calibration;

		[XmlIgnore]
		public bool calibrationSpecified;

		#region Properties

		[XmlIgnore]
		public double Calibration
		{
			get { return calibration; }
		}

		[XmlIgnore]
		[DisplayName("Turnout Value")]
		public VariableNumber Turnout
		{
			get { return _turnout; }
		}

		#endregion Properties

		public override void SetReferences()
		{
			base.SetReferences();
			_turnout = ModelUtil.CreateVariableNum(_Turnout);
            ModelUtil.ClearNamespace(_Turnout);
		}

		#region Private Fields

		private VariableNumber _turnout;

		#endregion Private Fields
	}

	[Serializable]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[DesignerCategory("code")]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	public class InitialBlockTypeEquipmentConfigurationMeterMeteredElement : EquipmentElement
	{
	}
}
