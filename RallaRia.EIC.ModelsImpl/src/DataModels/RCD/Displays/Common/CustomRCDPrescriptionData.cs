using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using System.Collections.Generic;
using System.ComponentModel;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD;
using System;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    public class SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue : SpatialItemDataPlane, IPrescriptionData
    {
        public const byte MaxRateCount = 254;

        [System.Xml.Serialization.XmlElement("CropInputRef")]
        public EntityReplicationRefType _CropInputRef;

        [System.Xml.Serialization.XmlElement("ValueLookup")]
        public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup[] _ValueLookup;

        [System.Xml.Serialization.XmlElement("OutOfFieldRate")]
        public VariableRepresentationValueType _OutOfFieldRate;

        [System.Xml.Serialization.XmlElement("LossOfGPSRate")]
        public VariableRepresentationValueType _LossOfGPSRate;

        [System.Xml.Serialization.XmlElement("MinimumRate")]
        public VariableRepresentationValueType _MinimumRate;

        [System.Xml.Serialization.XmlElement("MaximumRate")]
        public VariableRepresentationValueType _MaximumRate;

        [System.Xml.Serialization.XmlAttribute()]
        public string sourceUOM;

        [System.Xml.Serialization.XmlAttribute()]
        public string targetUOM;

        [System.Xml.Serialization.XmlAttribute()]
        public string variableRepresentation;

        private List<double> _rates = new List<double>();

        public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue()
        {
            SetMinMaxRates();
        }

        public SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue(string planeID, Guid entityID, PrescriptionType type)
            : base(planeID)
        {
            _CropInputRef = new EntityReplicationRefType { eridRef = ModelUtil.ConvertGuid(entityID) };

            switch (type)
            {
                case PrescriptionType.ApplicationByMass:
                    sourceUOM = "lb1ac-1";
                    targetUOM = "lb1ac-1";
                    variableRepresentation = "vrAppRateMassControl";
                    break;
                case PrescriptionType.ApplicationByVolume:
                    sourceUOM = "gal1ac-1";
                    targetUOM = "gal1ac-1";
                    variableRepresentation = "vrAppRateVolumeControl";
                    break;
                case PrescriptionType.SeedingByMass:
                    sourceUOM = "lb1ac-1";
                    targetUOM = "lb1ac-1";
                    variableRepresentation = "vrSeedRateMassControl";
                    break;
                case PrescriptionType.SeedingByRate:
                    sourceUOM = "seeds1ac-1";
                    targetUOM = "seeds1ac-1";
                    variableRepresentation = "vrSeedRateSeedsControl";
                    break;
                default: throw new NotSupportedException(string.Format("Prescription type not supported: {0}.", type));
            }

            SetMinMaxRates();
        }

        [XmlIgnore]
        public Guid ProductID
        {
            get
            {
                if (_CropInputRef == null) { return Guid.Empty; }
                return new Guid(_CropInputRef.eridRef);
            }
        }

        [XmlIgnore]
        public string SourceUOM
        {
            get
            {
                return sourceUOM;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "SourceUOM");
                sourceUOM = value;
            }
        }

        [XmlIgnore]
        public string TargetUOM
        {
            get
            {
                return targetUOM;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "TargetUOM");
                targetUOM = value;
            }
        }

        [XmlIgnore]
        public string VariableRepresentation
        {
            get
            {
                return variableRepresentation ?? string.Empty;
            }
        }

        [XmlIgnore]
        public VariableNumber OutOfFieldRxRate
        {
            get
            {
                return ModelUtil.CreateVariableNum(_OutOfFieldRate);
            }
            set
            {
                ModelUtil.SetType(ref _OutOfFieldRate, value);
            }
        }

        [XmlIgnore]
        public VariableNumber LossOfGpsRxRate
        {
            get
            {
                return ModelUtil.CreateVariableNum(_LossOfGPSRate);
            }
            set
            {
                ModelUtil.SetType(ref _LossOfGPSRate, value);
            }
        }

        [XmlIgnore]
        public VariableNumber MinRxRate
        {
            get
            {
                return ModelUtil.CreateVariableNum(_MinimumRate);
            }
            set
            {
                ModelUtil.SetType(ref _MinimumRate, value);
            }
        }

        [XmlIgnore]
        public VariableNumber MaxRxRate
        {
            get
            {
                return ModelUtil.CreateVariableNum(_MaximumRate);
            }
            set
            {
                ModelUtil.SetType(ref _MaximumRate, value);
            }
        }

        [XmlIgnore]
        public IList<double> RxRates
        {
            get { return _rates; }
            set
            {
                ModelUtil.VerifyNotNull(value, "RxRates");
                if (value.Count > MaxRateCount) { throw new ArgumentOutOfRangeException("value"); }

                SetRxRates(value);
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            double min, max;
            CreateRxRate(0.0).TargetUnitOfMeasurePreference.GetMinMaxRange(out min, out max);
            for (int i = 0; i < _rates.Count; ++i)
            {
                if (_rates[i] < min || _rates[i] > max)
                {
                    errors.Add(ModelUtil.FormValidationError("IPrescriptionData", string.Format(Strings.InvalidRxRateErrorFmt, _rates[i], min, max)));
                }
            }

            return errors.Count == 0;
        }

        public VariableNumber CreateRxRate(double rxValue)
        {
            return new VariableNumber(variableRepresentation,
                new BaseNumber(rxValue, UnitSystemManager.Instance.UnitOfMeasures[targetUOM]));
        }

        internal void SetRxRates(IList<double> value)
        {
            _rates = new List<double>(value);
            SetMinMaxRates();

            if (_rates.Count > 0)
            {
                this._ValueLookup = new SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup[_rates.Count];
                for (int i = 0; i < _rates.Count; ++i)
                {
                    this._ValueLookup[i] = new SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup { encodedValue = (byte)i, value = _rates[i] };
                }
            }
            else
            {
                _ValueLookup = null;
            }
        }

        internal static SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue Create(IPrescriptionData data)
        {
            if (data is SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue)
            {
                return (SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue)((SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue)data).MemberwiseClone();
            }

            return ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue>(data);
        }

        private void SetMinMaxRates()
        {
            if (_rates.Count > 0)
            {
                double min = _rates[0];
                double max = min;
                for (int i = 1; i < _rates.Count; ++i)
                {
                    if (_rates[i] < min) { min = _rates[i]; }
                    else if (_rates[i] > max) { max = _rates[i]; }
                }

                MinRxRate = new VariableNumber(this.VariableRepresentation, new BaseNumber(min, UnitSystemManager.Instance.UnitOfMeasures[SourceUOM]));
                MaxRxRate = new VariableNumber(this.VariableRepresentation, new BaseNumber(max, UnitSystemManager.Instance.UnitOfMeasures[SourceUOM]));
            }
            else
            {
                MinRxRate = null;
                MaxRxRate = null;
            }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategory("code")]
    public class SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValueValueLookup
    {
        [System.Xml.Serialization.XmlAttribute()]
        public double value;

        [System.Xml.Serialization.XmlAttribute()]
        public byte encodedValue;
    }
}
