/*
 * A data plane for a prescription map. It holds the units, the representation name, a crop input
 * reference, out-of-field and loss-of-GPS rates, and a table mapping byte codes to rate values.
 * AddRateValue is how rates enter that table in code, and it keeps MinimumRate and MaximumRate as
 * the smallest and largest rate added. Serialize writes the attributes, the crop input reference,
 * one element per table entry and each rate that is not null. DeSerialize restores them, filling
 * the table directly and taking the limits from their own elements rather than recomputing them.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    public class PrescriptionDataValue : SpatialItemDataPlane, ICustomSerializable
    {
        private string _sourceUOM = string.Empty;
        private string _targetUOM = string.Empty;
        private string _variableRepresentation = string.Empty;
        private Guid _cropInput = Guid.Empty;
        private VariableNumber _outOfFieldRate;
        private VariableNumber _lossOfGPSRate;
        private VariableNumber _maximumRate;
        private VariableNumber _minimumRate;
        /// <summary>
        /// Keys are boxed bytes and values are boxed doubles, so the table can hold at most 256
        /// codes.
        /// </summary>
        private Hashtable _valueLookup = new Hashtable(16);

        public string SourceUOM
        {
            get{return _sourceUOM;}
            set{_sourceUOM = value;}
        }
        public string TargetUOM
        {
            get{return _targetUOM;}
            set{_targetUOM = value;}
        }
        public string VariableRepresentation
        {
            get{return _variableRepresentation;}
            set{_variableRepresentation = value;}
        }
        public Guid CropInput
        {
            get { return _cropInput; }
            set { _cropInput = value; }
        }
        public VariableNumber OutOfFieldRate
        {
            get{return _outOfFieldRate;}
            set{_outOfFieldRate = value;}
        }
        public VariableNumber LossOfGPSRate
        {
            get{return _lossOfGPSRate;}
            set{_lossOfGPSRate = value;}
        }
        public VariableNumber MaximumRate
        {
            get{return _maximumRate;}
            set{_maximumRate = value;}
        }
        public VariableNumber MinimumRate
        {
            get{return _minimumRate;}
            set{_minimumRate = value;}
        }

        public PrescriptionDataValue()
        { }
        public PrescriptionDataValue(string sourceUOM
            ,string targetUOM
            ,string variableRepresentation
            ,Guid cropInput
            ,VariableNumber outOfFieldRate
            ,VariableNumber lossOfGPSRate)
        {            
            // SourceUOM must be assigned here, before the limits below, because they look up
            // _sourceUOM in UnitOfMeasures.
            this.SourceUOM = sourceUOM;
            this.TargetUOM = targetUOM;
            this.VariableRepresentation = variableRepresentation;
            this.CropInput = cropInput;
            this.OutOfFieldRate = outOfFieldRate;
            this.LossOfGPSRate = lossOfGPSRate;
            // This constructor starts both limits at zero until the first rate is added, which
            // then sets both. A table of rates 5 to 9 ends with a minimum of 5.
            _minimumRate = new VariableNumber(variableRepresentation, new BaseNumber(0, UnitSystemManager.Instance.UnitOfMeasures[_sourceUOM]));
            _maximumRate = new VariableNumber(variableRepresentation, new BaseNumber(0, UnitSystemManager.Instance.UnitOfMeasures[_sourceUOM]));
        }
        public double this[byte encodedValue]
        {
            // A code not in the table yields null from the Hashtable, and unboxing that null to
            // double throws NullReferenceException.
            get { return (double)_valueLookup[encodedValue]; }
        }
        public void AddRateValue(byte encodedValue, double rxRate)
        {
            ParamUtils.AuditObjectNull("encodedValue", encodedValue);
            ParamUtils.AuditObjectNull("rxRate", rxRate);
            // The representation and the source unit must be set before any rate is added, because
            // the branches below look both up by name.
            ParamUtils.AuditStringEmpty("variableRepresentation", _variableRepresentation);
            ParamUtils.AuditStringEmpty("sourceUOM", _sourceUOM);
            // Taken on the default-constructor path, where both limits are still null. Both are
            // created and set to the first rate.
            if (_minimumRate == null && _maximumRate == null)
            {                
                // Because of the "as" cast, a representation that is not a VariableRepresentation
                // gives null here.
                VariableRepresentation vr = RepresentationManager.Instance.Representations[_variableRepresentation] as VariableRepresentation;
                UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures[_sourceUOM];
                _minimumRate = new VariableNumber(vr, new BaseNumber(0, uom));
                _maximumRate = new VariableNumber(vr, new BaseNumber(0, uom));
                _minimumRate.SetSource(uom, rxRate);
                _maximumRate.SetSource(uom, rxRate);
            }
            else if (_valueLookup.Count == 0 && _minimumRate != null && _maximumRate != null)
            {
                UnitOfMeasure firstUom = UnitSystemManager.Instance.UnitOfMeasures[_sourceUOM];
                _minimumRate.SetSource(firstUom, rxRate);
                _maximumRate.SetSource(firstUom, rxRate);
            }
            // After seeding, the first rate matches both limits and neither test fires. For rates
            // 7, 3 and 9 the limits end as 3 and 9.
            if (rxRate < _minimumRate.SourceValue)
            {
                _minimumRate.SetSource(UnitSystemManager.Instance.UnitOfMeasures[_sourceUOM], rxRate);
            }
            if (rxRate > _maximumRate.SourceValue)
            {
                _maximumRate.SetSource(UnitSystemManager.Instance.UnitOfMeasures[_sourceUOM], rxRate);
            }
            // Adding a code that is already present throws ArgumentException from Hashtable.Add.
            _valueLookup.Add(encodedValue, rxRate);
        }

        #region ISerializable Members
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("PrescriptionDataValue");
            base.Serialize(xmlWriter, versionInfo);
            RcdSerialize.WriteAttribute(xmlWriter, "sourceUOM", _sourceUOM);
            RcdSerialize.WriteAttribute(xmlWriter, "targetUOM", _targetUOM);
            RcdSerialize.WriteAttribute(xmlWriter, "variableRepresentation", _variableRepresentation);
            xmlWriter.WriteStartElement("CropInputRef");
            // The "B" format writes the Guid in braces, for example "{…}" around the usual
            // hyphenated digits.
            RcdSerialize.WriteAttribute(xmlWriter, "eridRef", _cropInput.ToString("B"));
            xmlWriter.WriteEndElement();
            // Hashtable enumeration order is not defined, so ValueLookup elements can come out in
            // any order. DeSerialize does not depend on their order.
            foreach (DictionaryEntry de in _valueLookup)
            {
                xmlWriter.WriteStartElement("ValueLookup", string.Empty);
                RcdSerialize.WriteAttribute(xmlWriter, "value", ((double)de.Value).ToString(System.Globalization.CultureInfo.InvariantCulture));
                RcdSerialize.WriteAttribute(xmlWriter, "encodedValue", ((byte)de.Key).ToString(System.Globalization.CultureInfo.InvariantCulture));
                xmlWriter.WriteEndElement();
            }
            // A null rate gets no element, and DeSerialize then leaves that field as it was.
            if (!object.Equals(_outOfFieldRate, null))
            {
                RcdSerialize.WriteVRElement(xmlWriter, "OutOfFieldRate", _outOfFieldRate, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field");
            }
            if (!object.Equals(_lossOfGPSRate, null))
            {
                RcdSerialize.WriteVRElement(xmlWriter, "LossOfGPSRate", _lossOfGPSRate, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field");
            }
            if (!object.Equals(_minimumRate, null))
            {
                RcdSerialize.WriteVRElement(xmlWriter, "MinimumRate", _minimumRate, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field");
            }
            if (!object.Equals(_maximumRate, null))
            {
                RcdSerialize.WriteVRElement(xmlWriter, "MaximumRate", _maximumRate, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field");
            }
            xmlWriter.WriteEndElement();
        }
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);
            // These three values are attributes of the element itself, so they are read before
            // moving to the children. A missing one comes back as an empty string.
            _sourceUOM = xpathNavigator.GetAttribute("sourceUOM", string.Empty);
            _targetUOM = xpathNavigator.GetAttribute("targetUOM", string.Empty);
            _variableRepresentation = xpathNavigator.GetAttribute("variableRepresentation", string.Empty);
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "CropInputRef":
                            _cropInput = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridRef", string.Empty));
                            break;
                        case "ValueLookup":
                            double value = XmlConvert.ToDouble(xpathNavigator.GetAttribute("value", string.Empty));
                            byte encodedValue = XmlConvert.ToByte(xpathNavigator.GetAttribute("encodedValue", string.Empty));
                            // Entries go straight into the table, bypassing AddRateValue, so the
                            // limits come only from the MinimumRate and MaximumRate elements. A
                            // repeated code, or one already in the table, throws
                            // ArgumentException.
                            _valueLookup.Add(encodedValue, value);
                            break;
                        case "OutOfFieldRate":
                            _outOfFieldRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "LossOfGPSRate":
                            _lossOfGPSRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "MinimumRate":
                            _minimumRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "MaximumRate":
                            _maximumRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());
                // Moves the navigator back to the PrescriptionDataValue element for the caller.
                xpathNavigator.MoveToParent();
            }
        }
        #endregion
    }
}
