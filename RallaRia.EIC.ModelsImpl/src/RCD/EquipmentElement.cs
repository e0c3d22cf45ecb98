using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.RemoterLibrary;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public abstract class EquipmentElement : IEquipmentElement, ITargetStreamProcessor
    {
        private EquipmentElement _parent;
        private IHarvestDataFilter _harvestDataFilter;
        private MultiSectionTransitionFilter _statusTransitionFilter;
        private ISpatialColumn _spatialColumn;
        private DefinedTypeColumn _dtColumn;
        private RallaRia.RepresentationSystem.VariableRepresentationColumn _vrColumn;

        [System.Xml.Serialization.XmlElementAttribute("DefinedTypeColumn", typeof(DefinedTypeRepresentationColumn))]
        [System.Xml.Serialization.XmlElementAttribute("VariableNumberColumn", typeof(VariableRepresentationColumn))]
        public object _Item;

        [System.Xml.Serialization.XmlElementAttribute()]
        public VariableRepresentationValueType vrLatency;

        static readonly UnitOfMeasure _secUom = UnitSystemManager.Instance.UnitOfMeasures["sec"];

        [XmlIgnore]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public VariableNumber Latency
        {
            get
            {
                return ModelUtil.CloneMe( vrLatency );
            }
            set
            {
                ModelUtil.CheckForNull( value, "Latency" );
                ModelUtil.SetInfo( vrLatency, value );

                UpdateMultiplierForLatencyValue();
            }
        }

        [DisplayName("VR Column?")]
        [XmlIgnore]
        public bool IsVRColumn
        {
            get
            {
                return _vrColumn != null;
            }
        }

        [DisplayName("DT Column?")]
        [XmlIgnore]
        public bool IsDTColumn
        {
            get
            {
                return _dtColumn != null;
            }
        }

        [DisplayName("Spatial Column")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialColumn SpatialColumn
        {
            get
            {
                return _spatialColumn;
            }
            set
            {
                _spatialColumn = value;
            }
        }

        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        [XmlIgnore]
        [DisplayName( "VR Column" )]
        public RallaRia.RepresentationSystem.VariableRepresentationColumn VRColumn
        {
            get
            {
                return _vrColumn;
            }
        }

        [DisplayName( "DT Column" )]
        [XmlIgnore]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public DefinedTypeColumn DTColumn
        {
            get
            {
                return _dtColumn;
            }
        }

        [XmlIgnore]
        [DisplayName( "VR Spatial Column" )]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public VariableRepresentationSpatialColumn VRSpatialColumn
        {
            get
            {
                return _spatialColumn as VariableRepresentationSpatialColumn;
            }
        }

        [XmlIgnore]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        [DisplayName( "DT Spatial Column" )]
        public DefinedTypeSpatialColumn DTSpatialColumn
        {
            get
            {
                return _spatialColumn as DefinedTypeSpatialColumn;
            }
        }

        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        [XmlIgnore]
        public Representation Representation
        {
            get
            {
                if ( IsVRColumn )
                    return RepresentationManager.Instance.Representations[ ( (VariableRepresentationColumn)_Item ).variableRepresentation.Name ];
                else if ( IsDTColumn )
                    return RepresentationManager.Instance.Representations[ ( (DefinedTypeRepresentationColumn)_Item ).definedTypeRepresentation.Name ];
                else
                    return null;
            }
        }

        [XmlIgnore]
        [Browsable( false )]
        internal EquipmentElement Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
        [XmlIgnore]
        [Browsable( false )]
        internal IHarvestDataFilter HarvestDataFilter
        {
            get
            {
                return _harvestDataFilter;
            }
            set
            {
                _harvestDataFilter = value;
            }
        }
        [XmlIgnore]
        [Browsable( false )]
        internal MultiSectionTransitionFilter StatusTransitionFilter
        {
            get
            {
                return _statusTransitionFilter;
            }
            set
            {
                _statusTransitionFilter = value;
            }
        }
        internal void UpdateMultiplierForLatencyValue()
        {

            WrapperSpatialValueDataBase parent = SpatialColumn.Value as WrapperSpatialValueDataBase;
            VariableNumber n = Latency;
            if ( n != null && parent != null )
            {
                n.SetSource( n.SourceUnitOfMeasure, -n.SourceValue );
                n.TargetUnitOfMeasure = WrapperSpatialValueDataBase.UomMilliseconds;
                parent.TimeShift = n;
            }
        }

        internal static bool AreEqual( EquipmentElement one, EquipmentElement two )
        {
            if ( one == two )
                return true;
            else if ( one == null || two == null )
                return false;
            else if ( one.IsDTColumn && two.IsDTColumn )
                return ModelUtil.IsEqual( ( (DefinedTypeRepresentationColumn)one._Item ).definedTypeRepresentation.Name, ( (DefinedTypeRepresentationColumn)two._Item ).definedTypeRepresentation.Name, true );
            else if ( one.IsVRColumn && two.IsVRColumn )
                return ModelUtil.IsEqual( ( (VariableRepresentationColumn)one._Item ).variableRepresentation.Name, ( (VariableRepresentationColumn)two._Item ).variableRepresentation.Name, true );
            return false;
        }
        internal void OnCropSelected( ICrop crop )
        {
            CropFilter contraints = new CropFilter( crop.ID, crop.Name, crop.MaxYield, crop.MinYield, crop.MaxMoisture, crop.MinMoisture, crop.Weight, crop.StandardPayableMoisture );
            CropFilter realConstraints = new CropFilter();
            realConstraints.OverrideFrom( contraints );
            IVariableNumber value = realConstraints.MaximumYield;
            if ( value != null && ( (INumber)value ).SourceUnitOfMeasure.UnitType != UnitSystemManager.Instance.UnitTypes["utMassPerArea"] && realConstraints.CropWeight != null )
            {
                RepresentationConversionItem item = RepresentationConversionSystemManager.Instance.FindMutiplierIdentityByGroup( (VariableRepresentation)value.Representation, (VariableRepresentation)realConstraints.CropWeight.Representation, RepresentationGroupInstanceList.rgHarvestYieldMaximum );
                value = (IVariableNumber)item.Convert( (INumber)value, realConstraints.CropWeight );
            }
            if (_harvestDataFilter != null)
                _harvestDataFilter.MaxHarvestPerArea = value;
        }
        public virtual void SetReferences()
        {
            if ( _Item is VariableRepresentationColumn )
            {
                VariableRepresentationColumn column = ( (VariableRepresentationColumn)_Item );

                _vrColumn = ModelUtil.CloneMe( column );
                _spatialColumn = new VariableRepresentationSpatialColumn( column.columnID, column.sourceUOM, column.variableRepresentation.Name );

                ModelUtil.CheckReference( (VariableRepresentationColumn)_Item );
            }
            else if ( _Item is DefinedTypeRepresentationColumn )
            {
                DefinedTypeRepresentationColumn column = ( (DefinedTypeRepresentationColumn)_Item );
                _dtColumn = ModelUtil.CloneMe( column );
                _spatialColumn = new DefinedTypeSpatialColumn( column.columnID, column.definedTypeRepresentation.Name );

                ModelUtil.CheckReference( (DefinedTypeRepresentationColumn)_Item );
            }

            ModelUtil.CheckReference( vrLatency );

        }

        public virtual bool ValidateReferences( ICollection<string> errors )
        {
            return true;
        }

        protected static void Set(EquipmentElement toSet, EquipmentElement toCopy)
        {
            toSet._parent = toCopy._parent;
            toSet._spatialColumn = toCopy._spatialColumn;
            toSet._harvestDataFilter = toCopy._harvestDataFilter;
            toSet._Item = toCopy._Item;
            toSet.vrLatency = toCopy.vrLatency;
        }

        public void ApplyLatency( double newDelayInSeconds )
        {
            switch ( Representation.DomainTag )
            {
                case (int)RepresentationDomains.GeoPoint:
                case (int)RepresentationDomains.Section:
                case (int)RepresentationDomains.Pass:
                    {
                        this.Latency = new VariableNumber( RepresentationInstanceList.vrLatency, new BaseNumber( newDelayInSeconds, _secUom ) );
                        break;
                    }
            }
        }
    }
}
