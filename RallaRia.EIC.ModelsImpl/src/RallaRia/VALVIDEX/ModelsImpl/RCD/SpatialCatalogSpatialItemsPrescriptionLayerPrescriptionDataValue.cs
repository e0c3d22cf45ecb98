namespace RallaRia.VALVIDEX.ModelsImpl.RCD
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;
	using RallaRia.VALVIDEX.Models.RCD.Spatial;
	using RallaRia.VALVIDEX.Models.RCD.Enums;
	using RallaRia.VALVIDEX.Models.RCD;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;
	using System.Xml;

	[Serializable]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
	[DesignerCategoryAttribute("code")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue : SpatialItemDataPlane, IPrescriptionData
	{

		public const byte MaxRateCount = 254;
		
		private List<double> _rates = new List<double>();

		[XmlElementAttribute("CropInputRef")]
		public EntityReplicationRefType _CropInputRef;
		
		[XmlElementAttribute("ValueLookup")]
		public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup[] _ValueLookup;
		
		[XmlElementAttribute("OutOfFieldRate")]
		public VariableRepresentationValueType _OutOfFieldRate;
		
		[XmlElementAttribute("LossOfGPSRate")]
		public VariableRepresentationValueType _LossOfGPSRate;
		
		[XmlElementAttribute("MinimumRate")]
		public VariableRepresentationValueType _MinimumRate;
		
		[XmlElementAttribute("MaximumRate")]
		public VariableRepresentationValueType _MaximumRate;

		[XmlAttributeAttribute()]
		public string sourceUOM;
		
		[XmlAttributeAttribute()]
		public string targetUOM;
		
		[XmlAttributeAttribute()]
		public XmlQualifiedName variableRepresentation;

		#region Constructors
		public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue()
		{
			RecalculateMinMaxRxRates();
		}

		public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue(string planeID, Guid entityID, PrescriptionType type)
			: base(planeID)
		{
			_CropInputRef = new EntityReplicationRefType();
			_CropInputRef.eridRef = ModelUtil.GuidToString(entityID);

			switch (type)
			{
				case PrescriptionType.Seed:
					sourceUOM = "seeds1ac-1";
					targetUOM = "seeds1ac-1";
					variableRepresentation = new XmlQualifiedName("vrSeedRateSeedsControl");
					break;
				case PrescriptionType.Application:
					sourceUOM = "gal1ac-1";
					targetUOM = "gal1ac-1";
					variableRepresentation = new XmlQualifiedName("vrAppRateVolumeControl");
					break;
				case PrescriptionType.Mass:
					sourceUOM = "lb1ac-1";
					targetUOM = "lb1ac-1";
					variableRepresentation = new XmlQualifiedName("vrAppRateMassControl");
					break;
				case PrescriptionType.MassSeed:
					sourceUOM = "lb1ac-1";
					targetUOM = "lb1ac-1";
					variableRepresentation = new XmlQualifiedName("vrSeedRateMassControl");
					break;
				default:
					throw new NotSupportedException(string.Format("Prescription type not supported: {0}.", type));
			}

			RecalculateMinMaxRxRates();
		}
		#endregion

		#region IPrescriptionData Members

		[XmlIgnoreAttribute()]
		public Guid ProductID
		{
			get
			{
				if (this._CropInputRef == null)
					return Guid.Empty;
				return new Guid(this._CropInputRef.eridRef);
			}
		}

		[XmlIgnoreAttribute()]
		public string SourceUOM
		{
			get
			{
				return this.sourceUOM;
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "SourceUOM");
				this.sourceUOM = value;
			}
		}

		[XmlIgnoreAttribute()]
		public string TargetUOM
		{
			get
			{
				return this.targetUOM;
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "TargetUOM");
				this.targetUOM = value;
			}
		}

		[XmlIgnoreAttribute()]
		public string VariableRepresentation
		{
			get
			{
				return this.variableRepresentation == null ? "" : this.variableRepresentation.Name;
			}
		}

		[XmlIgnoreAttribute()]
		public VariableNumber OutOfFieldRxRate
		{
			get
			{
				return ModelUtil.ToVariableNumber(this._OutOfFieldRate);
			}
			set
			{
				ModelUtil.SetValue(ref this._OutOfFieldRate, value);
			}
		}

		[XmlIgnoreAttribute()]
		public VariableNumber LossOfGpsRxRate
		{
			get
			{
				return ModelUtil.ToVariableNumber(this._LossOfGPSRate);
			}
			set
			{
				ModelUtil.SetValue(ref this._LossOfGPSRate, value);
			}
		}

		[XmlIgnoreAttribute()]
		public VariableNumber MinRxRate
		{
			get
			{
				return ModelUtil.ToVariableNumber(this._MinimumRate);
			}
			set
			{
				ModelUtil.SetValue(ref this._MinimumRate, value);
			}
		}

		[XmlIgnoreAttribute()]
		public VariableNumber MaxRxRate
		{
			get
			{
				return ModelUtil.ToVariableNumber(this._MaximumRate);
			}
			set
			{
				ModelUtil.SetValue(ref this._MaximumRate, value);
			}
		}

		[XmlIgnoreAttribute()]
		public IList<double> RxRates
		{
			get
			{
				if (_rates.Count == 0 && _ValueLookup != null)
				{
					List<double> rates = new List<double>(_ValueLookup.Length);
					for (int i = 0; i < _ValueLookup.Length; i++)
						rates.Add(_ValueLookup[i].value);
					_rates = rates;
				}
				return _rates.AsReadOnly();
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "Rates");
				if (value.Count > MaxRateCount)
					throw new ArgumentOutOfRangeException("Rates");
				_rates = new List<double>(value);
				RecalculateMinMaxRxRates();
				if (_rates.Count > 0)
				{
					_ValueLookup = new SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup[_rates.Count];
					for (int i = 0; i < _rates.Count; i++)
					{
						_ValueLookup[i] = new SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup();
						_ValueLookup[i].encodedValue = (byte)i;
						_ValueLookup[i].value = _rates[i];
					}
				}
				else
					_ValueLookup = null;
			}
		}

		public VariableNumber CreateRxRate(double rxValue)
		{
			return new VariableNumber(this.variableRepresentation.Name, new BaseNumber(rxValue, UnitSystemManager.Instance.UnitOfMeasures[this.targetUOM]));
		}
		#endregion

		internal static void Set(SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue toSet, SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue toCopy)
		{
			SpatialItemDataPlane.Set(toSet, toCopy);
			toSet._rates = toCopy._rates;
			toSet._CropInputRef = toCopy._CropInputRef;
			toSet._LossOfGPSRate = toCopy._LossOfGPSRate;
			toSet._MaximumRate = toCopy._MaximumRate;
			toSet._MinimumRate = toCopy._MinimumRate;
			toSet._OutOfFieldRate = toCopy._OutOfFieldRate;
			toSet.sourceUOM = toCopy.sourceUOM;
			toSet.targetUOM = toCopy.targetUOM;
			toSet._ValueLookup = toCopy._ValueLookup;
			toSet.variableRepresentation = toCopy.variableRepresentation;
		}

		internal static SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue ConvertFrom(IPrescriptionData data)
		{
			SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue spatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue = new SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue();
			SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue.Set(spatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue, (SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue)data);
			return spatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue;
		}

		private void RecalculateMinMaxRxRates()
		{
			if (_rates.Count > 0)
			{
				double minRxRateValue = _rates[0];
				double maxRxRateValue = minRxRateValue;

				for (int i = 0; i < _rates.Count; i++)
				{
					if (_rates[i] > maxRxRateValue)
					{
						maxRxRateValue = _rates[i];
					}

					if (_rates[i] < minRxRateValue)
					{
						minRxRateValue = _rates[i];
					}
				}

				MinRxRate = new VariableNumber(VariableRepresentation, new BaseNumber(minRxRateValue, UnitSystemManager.Instance.UnitOfMeasures[SourceUOM]));
				MaxRxRate = new VariableNumber(VariableRepresentation, new BaseNumber(maxRxRateValue, UnitSystemManager.Instance.UnitOfMeasures[SourceUOM]));
			}
			else
			{
				MinRxRate = null;
				MaxRxRate = null;
			}
		}
	}
}
