using System;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using System.Collections.Generic;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpatialDataLayerReferenceType))]
    [System.Xml.Serialization.XmlInclude(typeof(ContourDataType))]
    [System.Xml.Serialization.XmlInclude(typeof(LeveeTrackType))]
    [System.Xml.Serialization.XmlInclude(typeof(DitchTrackType))]
    [System.Xml.Serialization.XmlInclude(typeof(ABCurveType))]
    [System.Xml.Serialization.XmlInclude(typeof(CurvedTrackLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JobNoteType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityReplicationNamedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SequenceDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowDirectionDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LandUnitType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubFieldType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JobType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityReplicationNamedStateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductDetails))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDefinedBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParticipantType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperatorType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlagType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EquipmentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputComponentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductMixType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BenchmarkDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CircleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhoneType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransportTicketType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpatialDataLayerReferenceType1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SeedLotType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TankFillCalculatorMixType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SectionDefinitionType))]
    [System.Xml.Serialization.XmlInclude(typeof(SpatialItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepressionMapDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainageMapDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SurveyDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElevationDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    public abstract class EntityReplicationType : EntityVersionType, IEntity<Guid>, IRcdEntityProcessor
    {
        private Guid _id = Guid.Empty;
        private Guid _hostID = Guid.Empty;

        private LicensedFeatures _licensedFeatures;

        private bool _cachedVariablesInitialized;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string erid;

        /// <remarks/>
        protected EntityReplicationType()
        {
            _cachedVariablesInitialized = false;
            _licensedFeatures = LicensedFeatures.CreateDefaultFeatureSet();
            SignalChange();
        }

        /// <remarks/>
        protected EntityReplicationType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
        {
            _cachedVariablesInitialized = false;
            erid = ModelUtil.ConvertGuid(id);
            sourceNode = ModelUtil.ConvertGuid(hostID);
            _licensedFeatures = licensedFeatures;
            InitCachedVariables();
            SignalChange();
        }

        #region IEntity Members

        /// <summary>
        ///   Gets/sets the ID of this entity.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Guid ID
        {
            get
            {
                if (!_cachedVariablesInitialized)
                {
                    InitCachedVariables();
                }
                return _id;
            }
            set
            {
                _id = value;
                erid = ModelUtil.ConvertGuid(value);
            }
        }

        /// <summary>
        ///   Gets/sets the ID of the host node of this entity.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Guid HostID
        {
            get
            {
                if (!_cachedVariablesInitialized)
                {
                    InitCachedVariables();
                }
                return _hostID;
            }
            set
            {
                _hostID = value;
                sourceNode = ModelUtil.ConvertGuid(value);
            }
        }

        /// <summary>
        ///   Gets/sets LastModified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime LastModified
        {
            get
            {
                return lastModified;
            }
            set
            {
                lastModified = value;
            }
        }

        /// <summary>
        ///   Gets the licensed model features.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute(), Browsable(false)
        , TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public LicensedFeatures LicensedFeatures
        {
            get { return _licensedFeatures; }
            internal set { _licensedFeatures = value; }
        }

        /// <summary>
        ///   This method is for logically connecting objects together.
        /// </summary>
        public virtual void SetReferences()
        {
            InitCachedVariables();
        }

        /// <summary>
        ///   This method is for logically connecting objects together.
        /// </summary>
        public virtual void SetReferences(ISetup setup)
        {
            SetReferences();
        }

        /// <summary>
        ///   This method is to validate the references that should have been set and the indisk references.
        ///   The return value is false if a validation error was found; otherwise the return value is true.
        /// </summary>
        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion IEntity Members

        /// <summary>
        ///   This method is to update the version time stamp.
        /// </summary>
        protected void SignalChange()
        {
            lastModified = DateTime.Now;
        }

        #region private methods

        private void InitCachedVariables()
        {
            _id = !string.IsNullOrEmpty(erid) ? new Guid(erid) : Guid.Empty;
            _hostID = !string.IsNullOrEmpty(sourceNode) ? new Guid(sourceNode) : Guid.Empty;
            _cachedVariablesInitialized = true;
        }

        #endregion private methods
    }
}
