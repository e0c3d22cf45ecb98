/*
 * Defines the XML-serialized models for three contractor documentation files: the tank fill
 * calculator session, the machine transport log and the machine fuel diary. Each model builds its
 * serializer, its namespace prefixes and its compiled schema set once per type, using the helpers
 * in ContractorDocSchemas. The RcdStream base drives loading and saving through the Serializer,
 * Namespaces and Schemas overrides. SetData copies the deserialized fields into the live instance,
 * and SetReferences links them to their setup. The read-only views over the serialized arrays
 * never return null; they return an empty list when an array is missing.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.ContractorDoc;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;

    /// <summary>
    /// The schemas and namespaces of the contractor documentation files (tank fill calculator,
    /// transport log, fuel diary): the file's own schema with the setup and basic types.
    /// </summary>
    internal static class ContractorDocSchemas
    {
        /// <summary>
        /// Adds the basic types, the setup schema and the given file schema to one set, then
        /// compiles them together. Passing null as the target namespace takes each schema's
        /// namespace from the schema itself. The static fields of each file class call this in
        /// their initializers, so a compile error surfaces on first use of that class as a type
        /// initialization failure rather than here.
        /// </summary>
        internal static XmlSchemaSet Create(string fileSchema)
        {
            XmlSchemaSet schemas = new XmlSchemaSet();
            schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
            schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
            schemas.Add(null, XmlReader.Create(new StringReader(fileSchema)));
            schemas.Compile();
            return schemas;
        }

        /// <summary>
        /// Registers the file's own prefix and namespace together with the fixed setup and
        /// basic-types prefixes, so a serialized file declares all three on its root element.
        /// </summary>
        internal static XmlSerializerNamespaces CreateNamespaces(string prefix, string ns)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(prefix, ns);
            namespaces.Add(SetupFile.Prefix, "urn:schemas-rallaria-com:RCD:Setup");
            namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
            return namespaces;
        }

        /// <summary>
        /// Reads the schema text stored under the given resource name through the SchemaLoader's
        /// resource manager; the text is then passed to Create.
        /// </summary>
        internal static string GetSchema(string name)
        {
            return new SchemaLoader(RallaRia.EIC.Models.DisplayInfo.Current_GS3_2630).resourceManager.GetString(name);
        }

        /// <summary>The id of a session or machine: the GUID the file or its folder is named by.</summary>
        internal static Guid GetGuid(string name)
        {
            // Returns Guid.Empty when the name is not a GUID string, instead of throwing. For
            // example, a folder named "abc" yields Guid.Empty.
            return RallaRia.Core.Util.StringUtil.IsGuidString(name) ? new Guid(name) : Guid.Empty;
        }
    }

    /// <summary>
    /// A tank fill calculator session (*.bpc): its configuration and the tanks sprayed.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = Ns)]
    [XmlRoot("RCDTankFillCalculatorFile", Namespace = Ns, IsNullable = false)]
    public class TankFillCalculatorFile : RcdStream<TankFillCalculatorFile>, ITankFillCalculatorStream
    {
        /// <summary>
        /// The file extension of tank fill calculator sessions.
        /// </summary>
        internal const string Extension = ".bpc";
        private const string Ns = "urn:schemas-rallaria-com:RCD:TankFillCalculator";
        /// <summary>
        /// One serializer, one namespace set and one compiled schema set are shared by all
        /// instances of the type, and the Serializer, Namespaces and Schemas overrides return them.
        /// They are initialized in textual order.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(TankFillCalculatorFile));
        private static readonly XmlSerializerNamespaces _namespaces = ContractorDocSchemas.CreateNamespaces("rcdtfc", Ns);
        private static readonly XmlSchemaSet _schemas =
            ContractorDocSchemas.Create(ContractorDocSchemas.GetSchema("RCDFieldDocTankFillCalculator"));

        [XmlElement("FileSchemaVersion")]
        public FileSchemaContentVersionInfoType _FileSchemaVersion;

        [XmlElement("SourceApp")]
        public SourceAppVersionInfoType _SourceApp;

        [XmlElement("SessionConfig")]
        public TankFillCalculatorSessionConfigType _SessionConfig;

        [XmlElement("TankMix")]
        public TankMixType[] _TankMix;

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer to create the instance it fills while
        /// reading.
        /// </summary>
        public TankFillCalculatorFile()
        {
        }

        public TankFillCalculatorFile(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.TankFillCalculator, hostID, cardPath, filePath, true, true, false, DefaultEncoding,
                importCreator, exportCreator, features)
        {
            // A newly created file is stamped with the installed application's version; a loaded
            // file gets the stored value back through SetData.
            _SourceApp = InstalledSourceAppVersion;
        }

        [XmlIgnore]
        public override IFileSchemaVersion FileSchemaVersion { get { return _FileSchemaVersion; } }

        [XmlIgnore]
        public override ISourceAppVersionInfo SourceAppVersion { get { return _SourceApp; } }

        [XmlIgnore]
        public ITankFillCalculatorSessionConfig SessionConfig { get { return _SessionConfig; } }

        [XmlIgnore]
        public IList<ITankMix> SprayedTanks
        {
            // Builds a new read-only copy on each call, so callers cannot change the array, but
            // the tank objects themselves are shared. A missing TankMix array gives an empty list.
            get { return new List<ITankMix>(_TankMix ?? new TankMixType[0]).AsReadOnly(); }
        }

        protected override XmlSerializer Serializer { get { return _serializer; } }

        protected override XmlSerializerNamespaces Namespaces { get { return _namespaces; } }

        protected override XmlSchemaSet Schemas { get { return _schemas; } }

        /// <summary>Whether the session worked the given field.</summary>
        public bool HasInstance(Guid instanceID)
        {
            // With no session config the session has no fields, so the result is false.
            if (_SessionConfig != null)
            {
                // Linear scan of the configured fields, comparing IDs.
                foreach (IField field in _SessionConfig.Fields)
                {
                    if (field.ID == instanceID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void SetReferences()
        {
            // Without a session config there is no setup to link the tanks to, so the tanks are
            // left unlinked.
            if (_SessionConfig == null)
            {
                return;
            }
            // The session config sets its own references first; each tank is then linked to that
            // session's Setup.
            _SessionConfig.SetReferences();
            foreach (TankMixType tank in _TankMix ?? new TankMixType[0])
            {
                tank.SetReferences(_SessionConfig.Setup);
            }
        }

        /// <summary>
        /// Always reports success and adds nothing to errors.
        /// </summary>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        /// <summary>
        /// Copies references from the other instance, not deep copies, so both instances share the
        /// same arrays and objects. isInternal is not used here.
        /// </summary>
        protected override void SetData(TankFillCalculatorFile file, bool isInternal)
        {
            _FileSchemaVersion = file._FileSchemaVersion;
            _SourceApp = file._SourceApp;
            _SessionConfig = file._SessionConfig;
            _TankMix = file._TankMix;
        }

        /// <summary>
        /// Pushes this stream's type, encoding and target properties onto obj, so an instance built
        /// by the serializer carries the same identity, paths and capabilities as this one.
        /// </summary>
        protected override void SetTargetStreamProperties(TankFillCalculatorFile obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge,
                ImportCreator, ExportCreator);
        }

        /// <summary>
        /// Nothing to rebuild here: the public views read the serialized fields directly.
        /// </summary>
        protected override void SetModelData()
        {
        }
    }

    /// <summary>
    /// The transport log of a machine (Machine/&lt;machine&gt;/*.bpt): its blocks, each with its
    /// setup, session, ticket and data block.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = Ns)]
    [XmlRoot("RCDTransportLogFile", Namespace = Ns, IsNullable = false)]
    public class TransportLogFile : RcdStream<TransportLogFile>, ITransportLogStream
    {
        private const string Ns = "urn:schemas-rallaria-com:RCD:TransportLogFile";
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(TransportLogFile));
        private static readonly XmlSerializerNamespaces _namespaces = ContractorDocSchemas.CreateNamespaces("rcdtransport", Ns);
        private static readonly XmlSchemaSet _schemas =
            ContractorDocSchemas.Create(ContractorDocSchemas.GetSchema("RCDFieldDocTransport"));

        /// <summary>
        /// Disposed and cleared by Release. While it is null, BinaryIterator throws.
        /// </summary>
        private LogBlockIterator _binaryIterator;

        [XmlElement("FileSchemaVersion")]
        public FileSchemaContentVersionInfoType _FileSchemaVersion;

        [XmlElement("SourceApp")]
        public SourceAppVersionInfoType _SourceApp;

        [XmlElement("RCDTransportLogBlock")]
        public RCDTransportLogFileRCDTransportLogBlock[] _RCDTransportLogBlock;

        public TransportLogFile()
        {
        }

        /// <summary>
        /// Same construction as the tank fill calculator, with the Transport stream type.
        /// </summary>
        public TransportLogFile(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.Transport, hostID, cardPath, filePath, true, true, false, DefaultEncoding,
                importCreator, exportCreator, features)
        {
            _SourceApp = InstalledSourceAppVersion;
        }

        [XmlIgnore]
        public override IFileSchemaVersion FileSchemaVersion { get { return _FileSchemaVersion; } }

        [XmlIgnore]
        public override ISourceAppVersionInfo SourceAppVersion { get { return _SourceApp; } }

        [XmlIgnore]
        public Guid SessionID { get { return SessionConfig == null ? Guid.Empty : SessionConfig.ID; } }

        /// <summary>The machine of the folder the log is in (Machine/&lt;machine&gt;), found in the log's setup.</summary>
        [XmlIgnore]
        public IMachine Machine
        {
            get
            {
                // Only the first block's configuration is consulted for the setup.
                ITransportLogConfigurationBlock config = LogBlocks.Count == 0 ? null : LogBlocks[0].ConfigBlock;
                // The machine ID comes from the name of the folder holding the file. For a
                // FilePath ending in Machine/<id>/log.bpt, GetDirectoryName gives .../Machine/<id>
                // and GetFileName of that gives <id>.
                Guid machineId = ContractorDocSchemas.GetGuid(Path.GetFileName(Path.GetDirectoryName(FilePath)));
                // Null when there are no blocks, the first block has no configuration, or that
                // configuration has no setup; otherwise whatever FindMachine returns for the ID.
                return config == null || config.Setup == null ? null : config.Setup.FindMachine(machineId);
            }
        }

        /// <summary>The session of the first log block.</summary>
        [XmlIgnore]
        public ITransportLogSessionConfig SessionConfig
        {
            get
            {
                // Later blocks may hold other sessions, but only the first block's session is
                // returned here.
                return _RCDTransportLogBlock == null || _RCDTransportLogBlock.Length == 0 || _RCDTransportLogBlock[0]._ConfigBlock == null
                    ? null
                    : _RCDTransportLogBlock[0]._ConfigBlock._TransportSessionConfig;
            }
        }

        [XmlIgnore]
        public IList<ITransportLogBlock> LogBlocks
        {
            // A new read-only copy on each call; a null array gives an empty list.
            get { return new List<ITransportLogBlock>(_RCDTransportLogBlock ?? new RCDTransportLogFileRCDTransportLogBlock[0]).AsReadOnly(); }
        }

        [XmlIgnore]
        [Browsable(false)]
        public LogBlockIterator BinaryIterator
        {
            get
            {
                // Throws instead of returning null, so callers must check that an iterator exists
                // before asking for it.
                if (_binaryIterator == null)
                {
                    throw new TargetStreamException(ModelsImpl.LogBinaryIteratorDoesNotExistError);
                }
                return _binaryIterator;
            }
        }

        protected override XmlSerializer Serializer { get { return _serializer; } }

        protected override XmlSerializerNamespaces Namespaces { get { return _namespaces; } }

        protected override XmlSchemaSet Schemas { get { return _schemas; } }

        /// <summary>Whether a ticket of the log names the given field as its location.</summary>
        public bool HasInstance(Guid instanceID)
        {
            // Only tickets with a user-defined location that is a field are compared. Blocks
            // without a configuration or ticket are skipped.
            foreach (ITransportLogBlock block in LogBlocks)
            {
                ITransportTicket ticket = block.ConfigBlock == null ? null : block.ConfigBlock.Ticket;
                if (ticket != null && ticket.IsUserDefinedLocation && ticket.UserDefinedLocation.IsField
                    && ticket.UserDefinedLocation.Field.ID == instanceID)
                {
                    return true;
                }
            }
            return false;
        }

        public void ProcessSpatialLayers()
        {
            // Same processing, but without progress reports.
            ProcessSpatialLayers(null);
        }

        /// <summary>
        /// Prepares the spatial layer of each block on its session's active navigation reference.
        /// </summary>
        public void ProcessSpatialLayers(RallaRia.EIC.Models.Delegates.TaskStatusUpdater statusUpdater)
        {
            // Each block is initialized with its own session's navigation reference, not the first
            // block's.
            IList<ITransportLogBlock> blocks = LogBlocks;
            for (int i = 0; i < blocks.Count; i++)
            {
                // The casts assume the concrete block type of this file and a
                // TransportLogBlockSpatialShapeLayer. Any other type throws InvalidCastException.
                RCDTransportLogFileRCDTransportLogBlock block = (RCDTransportLogFileRCDTransportLogBlock)blocks[i];
                ITransportLogSessionConfig session = block._ConfigBlock == null ? null : block._ConfigBlock._TransportSessionConfig;
                TransportLogBlockSpatialShapeLayer layer = (TransportLogBlockSpatialShapeLayer)block.SpatialLayer;
                // Initialize runs before CompleteQueuing on each layer. A block without a session
                // is initialized with null.
                layer.Initialize(session == null ? null : session.ActiveNavigationReference);
                layer.CompleteQueuing();
                if (statusUpdater != null)
                {
                    // Integer percentage of blocks done. With 3 blocks the reports are 100*1/3 =
                    // 33, then 66, then 100. With no blocks the loop never runs, so nothing is
                    // divided by zero.
                    statusUpdater(100 * (i + 1) / blocks.Count);
                }
            }
        }

        public override void Release()
        {
            // The iterator is disposed before the base release. Clearing the field keeps a second
            // Release from disposing it again and makes BinaryIterator throw afterwards.
            if (_binaryIterator != null)
            {
                _binaryIterator.Dispose();
                _binaryIterator = null;
            }
            base.Release();
        }

        public override void SetReferences()
        {
            // Each block sets its own references; a missing array leaves nothing to do.
            foreach (RCDTransportLogFileRCDTransportLogBlock block in _RCDTransportLogBlock ?? new RCDTransportLogFileRCDTransportLogBlock[0])
            {
                block.SetReferences();
            }
        }

        /// <summary>
        /// Always reports success without checking the blocks.
        /// </summary>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        /// <summary>
        /// Shares the other instance's arrays rather than copying them. _binaryIterator is not
        /// transferred.
        /// </summary>
        protected override void SetData(TransportLogFile file, bool isInternal)
        {
            _FileSchemaVersion = file._FileSchemaVersion;
            _SourceApp = file._SourceApp;
            _RCDTransportLogBlock = file._RCDTransportLogBlock;
        }

        /// <summary>
        /// Copies this stream's type, encoding and target properties onto obj, as in the tank fill
        /// calculator.
        /// </summary>
        protected override void SetTargetStreamProperties(TransportLogFile obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge,
                ImportCreator, ExportCreator);
        }

        protected override void SetModelData()
        {
        }
    }

    /// <summary>
    /// The fuel diary of a machine (Machine/&lt;machine&gt;/*.bpf): its fuel tickets.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = Ns)]
    [XmlRoot("RCDFuelDiaryFile", Namespace = Ns, IsNullable = false)]
    public class FuelDiaryFile : RcdStream<FuelDiaryFile>, IFuelDiaryStream
    {
        private const string Ns = "urn:schemas-rallaria-com:RCD:FuelDiary";
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(FuelDiaryFile));
        private static readonly XmlSerializerNamespaces _namespaces = ContractorDocSchemas.CreateNamespaces("rcdfuel", Ns);
        private static readonly XmlSchemaSet _schemas =
            ContractorDocSchemas.Create(ContractorDocSchemas.GetSchema("RCDFieldDocFuelDiary"));

        [XmlElement("FileSchemaVersion")]
        public FileSchemaContentVersionInfoType _FileSchemaVersion;

        [XmlElement("SourceApp")]
        public SourceAppVersionInfoType _SourceApp;

        [XmlElement("FuelDiaryLogBlock")]
        public FuelDiaryLogBlockType[] _FuelDiaryLogBlock;

        public FuelDiaryFile()
        {
        }

        /// <summary>
        /// Same construction with the FuelDiary stream type. The installed source app version is
        /// stamped on new files.
        /// </summary>
        public FuelDiaryFile(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.FuelDiary, hostID, cardPath, filePath, true, true, false, DefaultEncoding,
                importCreator, exportCreator, features)
        {
            _SourceApp = InstalledSourceAppVersion;
        }

        [XmlIgnore]
        public override IFileSchemaVersion FileSchemaVersion { get { return _FileSchemaVersion; } }

        [XmlIgnore]
        public override ISourceAppVersionInfo SourceAppVersion { get { return _SourceApp; } }

        /// <summary>No setup is read with the diary, so machine, field and setup are not resolved.</summary>
        [XmlIgnore]
        public IMachine Machine { get { return null; } }

        /// <summary>
        /// Always null, as Machine.
        /// </summary>
        [XmlIgnore]
        public IField Field { get { return null; } }

        /// <summary>
        /// Always null, as Machine.
        /// </summary>
        [XmlIgnore]
        public ISetup Setup { get { return null; } }

        [XmlIgnore]
        public IList<IFuelDiaryLogBlock> LogBlocks
        {
            // A new read-only copy on each call; a null array gives an empty list.
            get { return new List<IFuelDiaryLogBlock>(_FuelDiaryLogBlock ?? new FuelDiaryLogBlockType[0]).AsReadOnly(); }
        }

        protected override XmlSerializer Serializer { get { return _serializer; } }

        protected override XmlSerializerNamespaces Namespaces { get { return _namespaces; } }

        protected override XmlSchemaSet Schemas { get { return _schemas; } }

        /// <summary>
        /// A fuel diary is never reported as holding any field, whatever the ID.
        /// </summary>
        public bool HasInstance(Guid instanceID)
        {
            return false;
        }

        /// <summary>
        /// Nothing to link, since no setup is read with the diary.
        /// </summary>
        public override void SetReferences()
        {
        }

        /// <summary>
        /// Always reports success and adds no errors.
        /// </summary>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        /// <summary>
        /// Shares the other instance's log block array instead of copying it.
        /// </summary>
        protected override void SetData(FuelDiaryFile file, bool isInternal)
        {
            _FileSchemaVersion = file._FileSchemaVersion;
            _SourceApp = file._SourceApp;
            _FuelDiaryLogBlock = file._FuelDiaryLogBlock;
        }

        /// <summary>
        /// Gives the deserialized object this stream's type, encoding, paths and capabilities.
        /// </summary>
        protected override void SetTargetStreamProperties(FuelDiaryFile obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge,
                ImportCreator, ExportCreator);
        }

        /// <summary>
        /// Left empty: the LogBlocks view reads the serialized array directly.
        /// </summary>
        protected override void SetModelData()
        {
        }
    }
}
