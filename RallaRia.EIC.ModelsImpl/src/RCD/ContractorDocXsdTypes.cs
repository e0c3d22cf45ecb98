/*
 * These are the data classes behind the tank fill calculator, fuel diary and transport log XML
 * documents. Public fields carry the XML elements and attributes, and the XmlIgnore properties
 * expose them through the model interfaces. Representation values become VariableNumber on each
 * read and are null when their element is absent. Links are stored as GUID strings and resolved in
 * a pass after deserialization: a top-level SetReferences first resolves its embedded setup, then
 * hands that setup to child objects that look up tasks, fields, product mixes, clients and so on.
 * Until that pass runs, resolved properties such as Task, Fields, ProductMix and Client stay null
 * or empty.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.ContractorDoc;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.RepresentationSystem;

    /// <summary>
    /// The configuration of a tank fill calculator session: its setup, task, fields, area, tank
    /// size and the product mix used.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TankFillCalculator")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TankFillCalculatorSessionConfigType : EntityReplicationType, ITankFillCalculatorSessionConfig
    {
        /// <summary>
        /// The embedded setup is the only place SetReferences looks things up; a session without it
        /// resolves nothing.
        /// </summary>
        [XmlElement("Setup")]
        public SetupType _Setup;

        /// <summary>
        /// eridRef holds the task's GUID as text; SetReferences turns it into _task.
        /// </summary>
        [XmlElement("TaskRef")]
        public EntityReplicationRefType _TaskRef;

        /// <summary>
        /// Each repeated FieldRef element becomes one entry; the array is null when the document
        /// has none.
        /// </summary>
        [XmlElement("FieldRef")]
        public EntityReplicationRefType[] _FieldRef;

        /// <summary>
        /// With no XmlElement attribute, these fields are serialized under their own field names.
        /// </summary>
        public VariableRepresentationValueType vrArea;

        public VariableRepresentationValueType vrTankSize;

        [XmlElement("ProductMixUse")]
        public ProductMixUseType _ProductMixUse;

        /// <summary>
        /// Filled only by SetReferences.
        /// </summary>
        private ITask _task;
        /// <summary>
        /// Cleared and refilled on every SetReferences, so calling it twice does not duplicate
        /// fields.
        /// </summary>
        private readonly List<IField> _fields = new List<IField>();

        [XmlIgnore] public ISetup Setup { get { return _Setup; } }
        [XmlIgnore] public ITask Task { get { return _task; } }
        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so a reader sees the fields from
        /// the latest SetReferences.
        /// </summary>
        [XmlIgnore] public IList<IField> Fields { get { return _fields.AsReadOnly(); } }
        /// <summary>
        /// A new VariableNumber is built by ModelUtil.CreateVariableNum on every read.
        /// </summary>
        [XmlIgnore] public VariableNumber Area { get { return vrArea == null ? null : ModelUtil.CreateVariableNum(vrArea); } }
        [XmlIgnore] public VariableNumber TankSize { get { return vrTankSize == null ? null : ModelUtil.CreateVariableNum(vrTankSize); } }
        [XmlIgnore] public IProductMixUse ProductMixUse { get { return _ProductMixUse; } }

        /// <summary>Resolves the task, the fields and the product mix in the session's own setup.</summary>
        public void SetReferences()
        {
            // An early return here leaves task, fields and product mix as they were, including
            // fields from any earlier call, because the clear below is skipped.
            if (_Setup == null)
            {
                return;
            }
            // The setup resolves its own references before any lookup is made into it.
            _Setup.SetReferences();
            if (_TaskRef != null)
            {
                // new Guid throws if eridRef is null or not in a GUID format, which aborts the
                // rest of the pass.
                Guid taskId = new Guid(_TaskRef.eridRef);
                // The plain task list is searched first and the job tasks only as a fallback; if
                // neither holds the id, Task is null.
                _task = _Setup.FindTask(taskId) ?? _Setup.FindJobTask(taskId);
            }
            _fields.Clear();
            // A null array counts as empty, and ids not found in the setup are skipped silently;
            // for example three FieldRefs with one unknown id give two Fields.
            foreach (EntityReplicationRefType fieldRef in _FieldRef ?? new EntityReplicationRefType[0])
            {
                IField field = _Setup.FindField(new Guid(fieldRef.eridRef));
                if (field != null)
                {
                    _fields.Add(field);
                }
            }
            if (_ProductMixUse != null)
            {
                // The product mix use resolves against the same embedded setup.
                _ProductMixUse.SetReferences(_Setup);
            }
        }
    }

    /// <summary>
    /// One tank of a tank fill calculator session: planned and sprayed area, tank levels, rates,
    /// the amounts used and what was left over.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TankFillCalculator")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TankMixType : EntityReplicationType, ITankMix
    {
        /// <summary>
        /// Each representation value is optional; the matching property returns null when it is
        /// absent.
        /// </summary>
        public VariableRepresentationValueType vrPlannedArea;
        public VariableRepresentationValueType vrSprayedArea;
        public VariableRepresentationValueType vrStartTankLevel;
        public VariableRepresentationValueType vrStopTankLevel;
        public VariableRepresentationValueType vrTargetRate;
        public VariableRepresentationValueType vrAverageRate;

        [XmlElement("AmountUsed")]
        public TankMixAmountUseType _AmountUsed;

        [XmlElement("Leftover")]
        public TankMixLeftoverType _Leftover;

        /// <summary>
        /// Stored as an XML attribute; it reads 0 when the attribute is missing.
        /// </summary>
        [XmlAttribute]
        public int tankNumber;

        [XmlIgnore] public int TankNumber { get { return tankNumber; } }
        [XmlIgnore] public VariableNumber PlannedArea { get { return Num(vrPlannedArea); } }
        [XmlIgnore] public VariableNumber SprayedArea { get { return Num(vrSprayedArea); } }
        [XmlIgnore] public VariableNumber StartTankLevel { get { return Num(vrStartTankLevel); } }
        [XmlIgnore] public VariableNumber StopTankLevel { get { return Num(vrStopTankLevel); } }
        [XmlIgnore] public VariableNumber TargetRate { get { return Num(vrTargetRate); } }
        [XmlIgnore] public VariableNumber AverageRate { get { return Num(vrAverageRate); } }
        [XmlIgnore] public ITankMixAmountUse AmountUsed { get { return _AmountUsed; } }
        [XmlIgnore] public ITankMixLeftover Leftover { get { return _Leftover; } }

        /// <summary>
        /// Runs the base resolution first, then the amounts and the leftover; missing parts are
        /// skipped.
        /// </summary>
        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            if (_AmountUsed != null)
            {
                _AmountUsed.SetReferences(setup);
            }
            if (_Leftover != null)
            {
                _Leftover.SetReferences(setup);
            }
        }

        /// <summary>
        /// Null-safe conversion shared by the other classes here for their representation values.
        /// </summary>
        internal static VariableNumber Num(VariableRepresentationValueType value)
        {
            return value == null ? null : ModelUtil.CreateVariableNum(value);
        }
    }

    /// <summary>The carrier and the components put into a tank.</summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TankFillCalculator")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TankMixAmountUseType : ITankMixAmountUse
    {
        /// <summary>
        /// One Carrier element and any number of Component elements, all of the same amount type.
        /// </summary>
        [XmlElement("Carrier")]
        public ProductMixComponentAmountUsedType _Carrier;

        [XmlElement("Component")]
        public ProductMixComponentAmountUsedType[] _Component;

        [XmlIgnore] public ITankMixCarrier Carrier { get { return _Carrier; } }

        [XmlIgnore]
        public IList<ITankMixComponent> Components
        {
            // Builds a new read-only list on each read; a null array gives an empty list.
            get { return new List<ITankMixComponent>(_Component ?? new ProductMixComponentAmountUsedType[0]).AsReadOnly(); }
        }

        /// <summary>
        /// Called from TankMixType.SetReferences with the session's setup.
        /// </summary>
        internal void SetReferences(ISetup setup)
        {
            if (_Carrier != null)
            {
                _Carrier.SetReferences(setup);
            }
            // A null component array is treated as empty.
            foreach (ProductMixComponentAmountUsedType component in _Component ?? new ProductMixComponentAmountUsedType[0])
            {
                component.SetReferences(setup);
            }
        }
    }

    /// <summary>What was left in a tank: its level and the mix, named in the setup or its own.</summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TankFillCalculator")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TankMixLeftoverType : ITankMixLeftover
    {
        public VariableRepresentationValueType vrTankLevel;

        /// <summary>
        /// XML choice: the element name decides whether _Item holds a reference to a setup mix or
        /// an inline ProductMixType.
        /// </summary>
        [XmlElement("ProductMixRef", typeof(EntityReplicationRefType))]
        [XmlElement("ProductMix", typeof(ProductMixType))]
        public object _Item;

        /// <summary>
        /// Filled only by SetReferences.
        /// </summary>
        private IProductMix _productMix;

        [XmlIgnore] public VariableNumber TankLevel { get { return TankMixType.Num(vrTankLevel); } }
        [XmlIgnore] public IProductMix ProductMix { get { return _productMix; } }
        /// <summary>
        /// Depends only on what was deserialized, so it is correct even before SetReferences runs.
        /// </summary>
        [XmlIgnore] public bool IsCustomProductMix { get { return _Item is ProductMixType; } }

        internal void SetReferences(ISetup setup)
        {
            EntityReplicationRefType mixRef = _Item as EntityReplicationRefType;
            // A reference is looked up in the setup and gives null if not found; otherwise the
            // inline item is used directly, and a null _Item gives null.
            _productMix = mixRef != null ? setup.FindProductMix(new Guid(mixRef.eridRef)) : _Item as IProductMix;
            // Only an inline mix needs its own references resolved; a mix found in the setup was
            // already resolved with the setup.
            if (_Item is ProductMixType)
            {
                ((ProductMixType)_Item).SetReferences(setup);
            }
        }
    }

    /// <summary>A fuel ticket of a machine's fuel diary.</summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:FuelDiary")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class FuelDiaryLogBlockType : EntityReplicationType, IFuelDiaryLogBlock
    {
        /// <summary>
        /// Fuel ticket readings, each optional and converted through the shared helper.
        /// </summary>
        public VariableRepresentationValueType vrTankLevel;
        public VariableRepresentationValueType vrEngineHours;
        public VariableRepresentationValueType vrFuelAmount;

        /// <summary>
        /// When the status attribute is absent, this keeps the enum's default value.
        /// </summary>
        [XmlAttribute("status")]
        public TicketStatus _status;

        [XmlIgnore] public TicketStatus TicketStatus { get { return _status; } }
        [XmlIgnore] public VariableNumber TankLevel { get { return TankMixType.Num(vrTankLevel); } }
        [XmlIgnore] public VariableNumber EngineHours { get { return TankMixType.Num(vrEngineHours); } }
        [XmlIgnore] public VariableNumber FuelAmount { get { return TankMixType.Num(vrFuelAmount); } }
    }
}

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.ContractorDoc;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Setup;

    /// <summary>A block of a transport log: its configuration (setup, session, ticket) and data.</summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RCDTransportLogFileRCDTransportLogBlock : ITransportLogBlock
    {
        /// <summary>
        /// The config block holds everything SetReferences needs; the data block is kept as
        /// deserialized.
        /// </summary>
        [XmlElement("ConfigBlock")]
        public RCDTransportLogFileRCDTransportLogBlockConfigBlock _ConfigBlock;

        [XmlElement("LogDataBlock")]
        public RCDTransportLogFileRCDTransportLogBlockLogDataBlock _LogDataBlock;

        /// <summary>
        /// The serializer ignores private fields, so this layer is never read from XML and starts
        /// empty for each block.
        /// </summary>
        private readonly TransportLogBlockSpatialShapeLayer _spatialLayer = new TransportLogBlockSpatialShapeLayer();

        [XmlIgnore] public ITransportLogBlockSpatialShapeLayer SpatialLayer { get { return _spatialLayer; } }
        [XmlIgnore] public ITransportLogConfigurationBlock ConfigBlock { get { return _ConfigBlock; } }

        [XmlIgnore]
        public IList<ITransportMeter> Meters
        {
            get
            {
                // When the config block or session config is missing, a fresh empty list is
                // returned; otherwise the session's read-only meter list.
                return _ConfigBlock == null || _ConfigBlock._TransportSessionConfig == null
                    ? new List<ITransportMeter>()
                    : _ConfigBlock._TransportSessionConfig.Meters;
            }
        }

        /// <summary>
        /// Resolution starts here for a transport log block and is handed to the config block.
        /// </summary>
        internal void SetReferences()
        {
            if (_ConfigBlock != null)
            {
                _ConfigBlock.SetReferences();
            }
        }
    }

    /// <summary>
    /// Configuration of a transport log block: the setup that all references resolve against, plus
    /// the session config and the ticket.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RCDTransportLogFileRCDTransportLogBlockConfigBlock : ITransportLogConfigurationBlock
    {
        [XmlElement("Setup")]
        public SetupType _Setup;

        [XmlElement("TransportSessionConfig")]
        public RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfig _TransportSessionConfig;

        [XmlElement("Ticket")]
        public TransportTicketType _Ticket;

        [XmlIgnore] public ISetup Setup { get { return _Setup; } }
        [XmlIgnore] public ITransportTicket Ticket { get { return _Ticket; } }

        /// <summary>
        /// Without a setup, the session and ticket stay unresolved; with one, the setup resolves
        /// first, then the session, then the ticket.
        /// </summary>
        internal void SetReferences()
        {
            if (_Setup == null)
            {
                return;
            }
            _Setup.SetReferences();
            if (_TransportSessionConfig != null)
            {
                _TransportSessionConfig.SetReferences(_Setup);
            }
            if (_Ticket != null)
            {
                _Ticket.SetReferences(_Setup);
            }
        }
    }

    /// <summary>
    /// The session of a transport log: its meters, navigation references, what it is associated
    /// with (client, farm or job) and the column that holds the time.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfig : EntityReplicationType, ITransportLogSessionConfig
    {
        /// <summary>
        /// Repeated elements map to arrays that are null when absent; the properties below turn
        /// null into empty lists.
        /// </summary>
        [XmlElement("MeterConfig")]
        public RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfig[] _MeterConfig;

        [XmlElement("NavigationReference")]
        public InitialBlockTypeEquipmentConfigurationNavigationReference[] _NavigationReference;

        [XmlElement("ClientRef")]
        public EntityReplicationRefType _ClientRef;

        [XmlElement("FarmRef")]
        public EntityReplicationRefType _FarmRef;

        [XmlElement("JobRef")]
        public EntityReplicationRefType _JobRef;

        [XmlElement("TaskRef")]
        public EntityReplicationRefType _TaskRef;

        /// <summary>
        /// Exposed unchanged as TimeColumnName.
        /// </summary>
        [XmlAttribute]
        public string timeColumnID;

        /// <summary>
        /// Filled only by SetReferences; each is null when its reference is absent or not found.
        /// </summary>
        private IClient _client;
        private IFarm _farm;
        private IJob _job;
        private ITask _task;

        [XmlIgnore]
        public IList<ITransportMeter> Meters
        {
            get
            {
                return new List<ITransportMeter>(_MeterConfig ??
                    new RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfig[0]).AsReadOnly();
            }
        }

        [XmlIgnore]
        public IList<INavigationReference> NavigationReferences
        {
            get
            {
                return new List<INavigationReference>(_NavigationReference ??
                    new InitialBlockTypeEquipmentConfigurationNavigationReference[0]).AsReadOnly();
            }
        }

        /// <summary>
        /// These flags test only whether a reference exists, so IsClientAssociation can be true
        /// while Client is null after a failed lookup.
        /// </summary>
        [XmlIgnore] public bool IsClientAssociation { get { return _ClientRef != null; } }
        [XmlIgnore] public IClient Client { get { return _client; } }
        [XmlIgnore] public bool IsFarmAssociation { get { return _FarmRef != null; } }
        [XmlIgnore] public IFarm Farm { get { return _farm; } }
        [XmlIgnore] public bool IsJobAssociation { get { return _JobRef != null; } }
        [XmlIgnore] public IJob Job { get { return _job; } }
        [XmlIgnore] public ITask Task { get { return _task; } }
        [XmlIgnore] public string TimeColumnName { get { return timeColumnID; } }

        /// <summary>The first navigation reference.</summary>
        [XmlIgnore]
        public INavigationReference ActiveNavigationReference
        {
            // Null when there are no navigation references; otherwise always the first in document
            // order.
            get { return _NavigationReference == null || _NavigationReference.Length == 0 ? null : _NavigationReference[0]; }
        }

        /// <summary>
        /// Each reference resolves on its own, and the task uses only FindTask, with no job-task
        /// fallback as in the tank session. Navigation references and measured elements resolve
        /// without the setup.
        /// </summary>
        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            _client = _ClientRef == null ? null : setup.FindClient(new Guid(_ClientRef.eridRef));
            _farm = _FarmRef == null ? null : setup.FindFarm(new Guid(_FarmRef.eridRef));
            _job = _JobRef == null ? null : setup.FindJob(new Guid(_JobRef.eridRef));
            _task = _TaskRef == null ? null : setup.FindTask(new Guid(_TaskRef.eridRef));
            foreach (InitialBlockTypeEquipmentConfigurationNavigationReference navigation in
                _NavigationReference ?? new InitialBlockTypeEquipmentConfigurationNavigationReference[0])
            {
                navigation.SetReferences();
            }
            foreach (RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfig meter in
                _MeterConfig ?? new RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfig[0])
            {
                // Meters without a measured element are skipped.
                if (meter._MeasuredElement != null)
                {
                    meter._MeasuredElement.SetReferences();
                }
            }
        }
    }

    /// <summary>A meter of a transport session and the element it measures.</summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfig : ITransportMeter
    {
        [XmlElement("MeasuredElement")]
        public RCDTransportLogFileRCDTransportLogBlockConfigBlockTransportSessionConfigMeterConfigMeasuredElement _MeasuredElement;

        /// <summary>
        /// Stored as an attribute; ID is the only settable member of this class.
        /// </summary>
        [XmlAttribute]
        public int id;

        [XmlIgnore]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The measured element is exposed through the equipment element interface.
        /// </summary>
        [XmlIgnore] public IEquipmentElement MeasuredElement { get { return _MeasuredElement; } }
    }
}
