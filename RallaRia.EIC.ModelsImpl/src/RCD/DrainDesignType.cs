namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.SpatialTools.ImportExport.RCD;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.GISGeneral.Interfaces;
    using RallaRia.RepresentationSystem;
    using RallaRia.Utilities;

    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterMana" +
        "gment")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class DrainDesignType : DitchDataType, IDrainDesign
    {
        #region Private Constants
        private const int _linearFitDrainOffsetRepTag = 238;
        private const int _linearFitDrainSlopeRepTag = 216;
        private const int _maxBestFitDrainCutDepthRepTag = 217;
        private const int _maxBestFitDrainSlopeRepTag = 236;
        private const int _minBestFitDrainCutDepthRepTag = 218;
        private const int _minBestFitDrainSlopeRepTag = 237;
        #endregion

        #region Private Fields
        private const int _equipmentWidthRepTag = 20;
        private const int _cutVolumeRepTag = 235;
        private const int _drainTypeRepTag = 1035;
        /// <remarks/>
        [XmlElement("vrLinearFitDrainSlope", typeof(VariableRepresentationValueType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlElement("vrMinBestFitDrainCutDepth", typeof(VariableRepresentationValueType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlElement("vrMinBestFitDrainSlope", typeof(VariableRepresentationValueType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlElement("vrMaxBestFitDrainCutDepth", typeof(VariableRepresentationValueType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlElement("vrLinearFitDrainOffset", typeof(VariableRepresentationValueType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlElement("vrMaxBestFitDrainSlope", typeof(VariableRepresentationValueType), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlChoiceIdentifier("_ItemsElementName")]
        public VariableRepresentationValueType[] _Items;

        /// <remarks/>
        [XmlElement("ItemsElementName")]
        [XmlIgnore()]
        public ItemsChoiceType[] _ItemsElementName;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrEquipmentWidth;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrCutVolume;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DefinedTypeRepresentationValue dtDrainType;

        /// <remarks/>
        [XmlAttribute]
        public string ditchDataRef;
        #endregion

        #region Private Non-Serialized Fields
        private IDitchData _ditchData;
        private ISpatialValueDouble _slope;

        private int _linearFitDrainOffsetIndex = 1;
        private int _linearFitDrainSlopeIndex = 0;
        private int _maxBestFitDrainCutDepthIndex = 1;
        private int _maxBestFitDrainSlopeIndex = 3;
        private int _minBestFitDrainCutDepthIndex = 0;
        private int _minBestFitDrainSlopeIndex = 2;
        #endregion

        #region Constructors
        /// <remarks/>
        public DrainDesignType() : base()
        {
        }

        /// <remarks/>
        public DrainDesignType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostID, LicensedFeatures licensedFeatures, DefinedTypeValue drainType, IDitchData ditchData, Guid ditchTrackID)
            : this(cardPath, displayInfo, id, hostID, licensedFeatures, drainType, ditchData.ID, ditchTrackID)
        {
            _ditchData = ditchData;
        }

        /// <remarks/>
        public DrainDesignType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostID, LicensedFeatures licensedFeatures, DefinedTypeValue drainType, Guid ditchDataID, Guid ditchTrackID)
            : base(cardPath, displayInfo, id, hostID, licensedFeatures)
        {
            if (drainType.EnumerationMember.DomainID == "dtiDrainTypeBestFit")
            {
                this._Items = new VariableRepresentationValueType[4];
                this._ItemsElementName = new ItemsChoiceType[4];
            }
            else
            {
                this._Items = new VariableRepresentationValueType[2];
                this._ItemsElementName = new ItemsChoiceType[2];
            }

            this.ditchDataRef = ModelUtil.ConvertGuid(ditchDataID);
            this.trackRef = ModelUtil.ConvertGuid(ditchTrackID);
            this.FileName = _GenerateFileName();
        }
        #endregion

        #region Public properties

        /// <remarks/>
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber EquipmentWidth
        {
            get
            {
                return ModelUtil.CreateVariableNum(this.vrEquipmentWidth);
            }
            set
            {
                ModelUtil.VerifyNotNull((object)value, "EquipmentWidth");
                ModelUtil.VerifyRepresentation(value, _equipmentWidthRepTag, "EquipmentWidth");
                ModelUtil.SetType(ref this.vrEquipmentWidth, value);
                this.SignalChange();
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber CutVolume
        {
            get
            {
                return ModelUtil.CreateVariableNum(this.vrCutVolume);
            }
            set
            {
                ModelUtil.VerifyNotNull((object)value, "CutVolume");
                ModelUtil.VerifyRepresentation(value, _cutVolumeRepTag, "CutVolume");
                ModelUtil.SetType(ref this.vrCutVolume, value);
                this.SignalChange();
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public DefinedTypeValue DrainType
        {
            get
            {
                return ModelUtil.CreateDefinedTypeVal(this.dtDrainType);
            }
            set
            {
                ModelUtil.VerifyNotNull((object)value, "DrainType");
                ModelUtil.VerifyRepresentation(value, _drainTypeRepTag, "DrainType");
                ModelUtil.SetType(ref this.dtDrainType, value);
                this.SignalChange();
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public VariableNumber LinearFitDrainOffset
        {
            get
            {
                if (this.dtDrainType.value == "dtiDrainTypeLinear")
                {
                    return ModelUtil.CreateVariableNum(this._Items[_linearFitDrainOffsetIndex]);
                }

                return null;
            }
            set
            {
                if (this.dtDrainType.value == "dtiDrainTypeLinear")
                {
                    ModelUtil.VerifyNotNull((object)value, "LinearFitDrainOffset");
                    ModelUtil.VerifyRepresentation(value, _linearFitDrainOffsetRepTag, "LinearFitDrainOffset");

                    ModelUtil.SetType(ref this._Items[_linearFitDrainOffsetIndex], value);
                    this._ItemsElementName[_linearFitDrainOffsetIndex] = ItemsChoiceType.vrLinearFitDrainOffset;
                    this.SignalChange();
                }
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public VariableNumber LinearFitDrainSlope
        {
            get
            {
                if (this.dtDrainType.value == "dtiDrainTypeLinear")
                {
                    return ModelUtil.CreateVariableNum(this._Items[_linearFitDrainSlopeIndex]);
                }

                return null;
            }
            set
            {
                if (this.dtDrainType.value == "dtiDrainTypeLinear")
                {
                    ModelUtil.VerifyNotNull((object)value, "LinearFitDrainSlope");
                    ModelUtil.VerifyRepresentation(value, _linearFitDrainSlopeRepTag, "LinearFitDrainSlope");

                    ModelUtil.SetType(ref this._Items[_linearFitDrainSlopeIndex], value);
                    this._ItemsElementName[_linearFitDrainSlopeIndex] = ItemsChoiceType.vrLinearFitDrainSlope;
                    this.SignalChange();
                }
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public VariableNumber MaxBestFitDrainCutDepth
        {
            get
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    return ModelUtil.CreateVariableNum(this._Items[_maxBestFitDrainCutDepthIndex]);
                }

                return null;
            }
            set
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    ModelUtil.VerifyNotNull((object)value, "MaxBestFitDrainCutDepth");
                    ModelUtil.VerifyRepresentation(value, _maxBestFitDrainCutDepthRepTag, "MaxBestFitDrainCutDepth");

                    ModelUtil.SetType(ref this._Items[_maxBestFitDrainCutDepthIndex], value);
                    this._ItemsElementName[_maxBestFitDrainCutDepthIndex] = ItemsChoiceType.vrMaxBestFitDrainCutDepth;
                    this.SignalChange();
                }
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public VariableNumber MaxBestFitDrainSlope
        {
            get
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    return ModelUtil.CreateVariableNum(this._Items[_maxBestFitDrainSlopeIndex]);
                }

                return null;
            }
            set
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    ModelUtil.VerifyNotNull((object)value, "MaxBestFitDrainSlope");
                    ModelUtil.VerifyRepresentation(value, _maxBestFitDrainSlopeRepTag, "MaxBestFitDrainSlope");

                    ModelUtil.SetType(ref this._Items[_maxBestFitDrainSlopeIndex], value);
                    this._ItemsElementName[_maxBestFitDrainSlopeIndex] = ItemsChoiceType.vrMaxBestFitDrainSlope;
                    this.SignalChange();
                }
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public VariableNumber MinBestFitDrainCutDepth
        {
            get
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    return ModelUtil.CreateVariableNum(this._Items[_minBestFitDrainCutDepthIndex]);
                }

                return null;
            }
            set
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    ModelUtil.VerifyNotNull((object)value, "MinBestFitDrainCutDepth");
                    ModelUtil.VerifyRepresentation(value, _minBestFitDrainCutDepthRepTag, "MinBestFitDrainCutDepth");

                    ModelUtil.SetType(ref this._Items[_minBestFitDrainCutDepthIndex], value);
                    this._ItemsElementName[_minBestFitDrainCutDepthIndex] = ItemsChoiceType.vrMinBestFitDrainCutDepth;
                    this.SignalChange();
                }
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public VariableNumber MinBestFitDrainSlope
        {
            get
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    return ModelUtil.CreateVariableNum(this._Items[_minBestFitDrainSlopeIndex]);
                }

                return null;
            }
            set
            {
                if (this.dtDrainType.value == "dtiDrainTypeBestFit")
                {
                    ModelUtil.VerifyNotNull((object)value, "MinBestFitDrainSlope");
                    ModelUtil.VerifyRepresentation(value, _minBestFitDrainSlopeRepTag, "MinBestFitDrainSlope");

                    ModelUtil.SetType(ref this._Items[_minBestFitDrainSlopeIndex], value);
                    this._ItemsElementName[_minBestFitDrainSlopeIndex] = ItemsChoiceType.vrMinBestFitDrainSlope;
                    this.SignalChange();
                }
            }
        }

        /// <summary>
        /// Gets ditch data ID.
        /// </summary>
        [XmlIgnore()]
        public Guid DitchDataID
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ditchDataRef))
                {
                    return new Guid(this.ditchDataRef);
                }

                return Guid.Empty;
            }
        }
        #endregion

        public override void ExportSpatialLayer()
        {
            List<DataPlaneDefinition> dataPlaneDefinitions = new List<DataPlaneDefinition>();

            DataPlaneDefinitionVariableRepresentation elevationColumnDataPlane = new DataPlaneDefinitionVariableRepresentation(ElevationColumn.ColumnId, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.VariableRepresentation);
            elevationColumnDataPlane.SpatialValue = ElevationSpatialValue;
            dataPlaneDefinitions.Add(elevationColumnDataPlane);

            DataPlaneDefinitionDefinedTypeRepresentation signalTypeColumnDataPlane = new DataPlaneDefinitionDefinedTypeRepresentation(SignalTypeColumn.ColumnId, SignalTypeColumn.DefinedRepresentation);
            signalTypeColumnDataPlane.SpatialValue = SignalTypeSpatialValue;
            dataPlaneDefinitions.Add(signalTypeColumnDataPlane);

            RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(), ShapeLayer, dataPlaneDefinitions.ToArray(), SpatialShapeLayerType.Polyline, false, ref _slope);
        }

        /// <remarks/>
        public override void SetReferences(ISurfaceWaterManagementStream stream)
        {
            // set base properties
            base.SetReferences(stream);

            if (((SpatialCatalog5)stream)._SpatialItems != null)
            {
                // set ditch data
                if (((SpatialCatalog5)stream)._SpatialItems._DitchData != null)
                {
                    DitchDataType[] ditchDataList = ((SpatialCatalog5)stream)._SpatialItems._DitchData;
                    foreach (IDitchData ditchDataIterator in ditchDataList)
                    {
                        if (ditchDataIterator.ID == new Guid(this.ditchDataRef))
                        {
                            this._ditchData = ditchDataIterator;

                            break;
                        }
                    }
                }
            }

            // set pro rep / variable rep references
            ModelUtil.ClearNamespace(this.vrEquipmentWidth);
            ModelUtil.ClearNamespace(this.vrCutVolume);
            ModelUtil.ClearNamespace(this.dtDrainType);
        }

        /// <remarks/>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (base.ValidateReferences(errors) == false)
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.ditchDataRef))
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign", "Ditch data is missing."));
                return false;
            }

            // Validate track reference
            if (this.DitchTrackID == Guid.Empty)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign", "Ditch track reference is missing."));
                return false;
            }

            if (this.vrEquipmentWidth == null)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign", string.Format(ModelsImpl.ParamIsNullErrorFmt, "EquipmentWidth")));
                return false;
            }

            if (this.vrCutVolume == null)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign", string.Format(ModelsImpl.ParamIsNullErrorFmt, "CutVolume")));
                return false;
            }

            if (this.dtDrainType == null)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign", string.Format(ModelsImpl.ParamIsNullErrorFmt, "DrainType")));
                return false;
            }

            if (ModelUtil.RepresentationMatches(this.EquipmentWidth, _equipmentWidthRepTag) == false)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign.EquipmentWidth", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.EquipmentWidth), ModelUtil.GetRepDomainId(_equipmentWidthRepTag))));
                return false;
            }

            if (ModelUtil.RepresentationMatches(this.CutVolume, _cutVolumeRepTag) == false)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign.CutVolume", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.CutVolume), ModelUtil.GetRepDomainId(_cutVolumeRepTag))));
                return false;
            }

            if (ModelUtil.RepresentationMatches(this.DrainType, _drainTypeRepTag) == false)
            {
                errors.Add(ModelUtil.FormValidationError("IDrainDesign.DrainType", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.DrainType), ModelUtil.GetRepDomainId(_drainTypeRepTag))));
                return false;
            }

            return true;
        }

        /// <remarks/>
        internal static void Set(DrainDesignType target, DrainDesignType source)
        {
            ModelUtil.CopyFields<DitchDataType>(target, source);
            target._ditchData = source._ditchData;
            target._Items = source._Items;
            target._ItemsElementName = source._ItemsElementName;
            target.vrEquipmentWidth = source.vrEquipmentWidth;
            target.vrCutVolume = source.vrCutVolume;
            target.dtDrainType = source.dtDrainType;
            target.ditchDataRef = source.ditchDataRef;
        }

        internal static DrainDesignType Create(IDrainDesign drainDesign)
        {
            DrainDesignType toReturn = new DrainDesignType();
            Set(toReturn, (DrainDesignType)drainDesign);
            return toReturn;
        }

        private string _GenerateFileName()
        {
            return string.Format(@"DrainDesign{0}", ModelUtil.ConvertGuid(this.ID));
        }
    }
}
