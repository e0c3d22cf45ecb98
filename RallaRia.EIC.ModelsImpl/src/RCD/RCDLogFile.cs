namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Models.RCD.ContractorDoc;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;
    using RallaRia.GISGeneral.Interfaces;

    /// <summary>
    /// A task's log (*.fdl): a header naming the field and task, and log blocks, each a
    /// configuration (setup, equipment, task region with its operations) and a data block. The
    /// logged values are in the binary file beside it (*.fdd), one binary block per log block.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [XmlRoot(Namespace = "urn:schemas-rallaria-com:RCD:LogFile", IsNullable = false)]
    public class RCDLogFile : RcdStream<RCDLogFile>, ILogStream
    {
        [XmlElement("RCDLogHeader")]
        public RCDLogFileRCDLogHeader _RCDLogHeader;

        [XmlElement("RCDLogBlock")]
        public RCDLogFileRCDLogBlock[] _RCDLogBlock;

        [XmlAttribute]
        [DefaultValue("en-US")]
        public string language = "en-US";

        private const string _modelCategory = "Log Stream Model";
        private const string _prefix = "rcdlog";
        private const string BinaryExtension = ".fdd";
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(RCDLogFile));
        private static readonly XmlSerializerNamespaces _namespaces = new XmlSerializerNamespaces();
        private static readonly XmlSchemaSet _schemas = new XmlSchemaSet();

        private IList<ILogBlock> _logBlocks = new List<ILogBlock>();
        private LogBlockIterator _binaryIterator;

        static RCDLogFile()
        {
            _namespaces.Add(_prefix, "urn:schemas-rallaria-com:RCD:LogFile");
            _namespaces.Add(SetupFile.Prefix, "urn:schemas-rallaria-com:RCD:Setup");
            _namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
            _namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
            _namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
            _schemas.Add(null, System.Xml.XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocLogFile)));
            _schemas.Compile();
        }

        public RCDLogFile()
        {
        }

        public RCDLogFile(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.Log, hostID, cardPath, filePath, true, true, false, DefaultEncoding,
                importCreator, exportCreator, features)
        {
        }

        #region Properties

        [XmlIgnore]
        public override RallaRia.EIC.Models.RCD.IFileSchemaVersion FileSchemaVersion
        {
            get { return _RCDLogHeader == null ? null : _RCDLogHeader.FileSchemaVersion; }
        }

        [XmlIgnore]
        public override RallaRia.EIC.Models.RCD.ISourceAppVersionInfo SourceAppVersion
        {
            get { return _RCDLogHeader == null ? null : _RCDLogHeader.SourceAppVersion; }
        }

        /// <summary>The log as the card names it: client/farm/field of its setup, then its name.</summary>
        [XmlIgnore]
        public override string Alias
        {
            get { return GetAlias(Name, delegate(Stream stream) { return new LogXpathUtil(stream); }); }
        }

        [XmlIgnore]
        [Category(_modelCategory)]
        public string Language
        {
            get { return language; }
        }

        [XmlIgnore]
        [Category(_modelCategory)]
        [TypeConverter(typeof(CollectionConverter<ILogBlock>))]
        public IList<ILogBlock> LogBlocks
        {
            get { return _logBlocks; }
        }

        /// <summary>The setup of the first log block.</summary>
        [XmlIgnore]
        [Browsable(false)]
        public ISetup Setup
        {
            get
            {
                foreach (ILogBlock block in _logBlocks)
                {
                    if (block.ConfigBlock != null && block.ConfigBlock.Setup != null)
                    {
                        return block.ConfigBlock.Setup;
                    }
                }
                return null;
            }
        }

        [XmlIgnore]
        [Category(_modelCategory)]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IField Field
        {
            get
            {
                ISetup setup = Setup;
                return setup == null || _RCDLogHeader == null ? null : setup.FindField(_RCDLogHeader.FieldID);
            }
        }

        [XmlIgnore]
        [Category(_modelCategory)]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ITask Task
        {
            get
            {
                ISetup setup = Setup;
                if (setup == null || _RCDLogHeader == null)
                {
                    return null;
                }
                return setup.FindTask(_RCDLogHeader.TaskID) ?? setup.FindJobTask(_RCDLogHeader.TaskID);
            }
        }

        /// <summary>The job whose task this log is.</summary>
        [XmlIgnore]
        [Category(_modelCategory)]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IJob Job
        {
            get
            {
                ISetup setup = Setup;
                if (setup == null || setup.Jobs == null || _RCDLogHeader == null)
                {
                    return null;
                }
                foreach (IJob job in setup.Jobs)
                {
                    if (job.Task != null && job.Task.ID == _RCDLogHeader.TaskID)
                    {
                        return job;
                    }
                }
                return null;
            }
        }

        /// <summary>The load files (*.fdr) that the operations of this log resolve their loads from.</summary>
        [XmlIgnore]
        [Browsable(false)]
        public IList<FileInfo> LoadResolutionFiles
        {
            get
            {
                List<FileInfo> files = new List<FileInfo>();
                foreach (InitialBlockTypeLogTaskRegionOperation op in GetOperations())
                {
                    RecordedOperationTypeLoadIdentityRef load = op._LoadIdentityRef;
                    if (load != null && load.IsResolved && !ContainsFile(files, load.FdrPath))
                    {
                        files.Add(new FileInfo(load.FdrPath));
                    }
                }
                return files;
            }
        }

        /// <summary>The tank fill calculator files (*.bpc) that the operations of this log name.</summary>
        [XmlIgnore]
        [Browsable(false)]
        public IList<FileInfo> AssociatedTankFillCalculatorFiles
        {
            get
            {
                List<FileInfo> files = new List<FileInfo>();
                foreach (InitialBlockTypeLogTaskRegionOperation op in GetOperations())
                {
                    RecordedOperationTypeTankFillCalculatorRef tankFill = op._TankFillCalculatorRef;
                    if (tankFill == null || tankFill._SessionRef == null || string.IsNullOrEmpty(tankFill._SessionRef.eridRef))
                    {
                        continue;
                    }
                    string path = Path.Combine(CardPath, tankFill._SessionRef.eridRef.ToLower() + TankFillCalculatorFile.Extension);
                    if (File.Exists(path) && !ContainsFile(files, path))
                    {
                        files.Add(new FileInfo(path));
                    }
                }
                return files;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public IList<ITankFillCalculatorStream> AssociatedTankFillCalculatorStreams
        {
            get
            {
                List<ITankFillCalculatorStream> streams = new List<ITankFillCalculatorStream>();
                foreach (FileInfo file in AssociatedTankFillCalculatorFiles)
                {
                    TankFillCalculatorFile stream = new TankFillCalculatorFile(HostID, CardPath, file.FullName,
                        ImportCreator, ExportCreator, (LicensedFeatures)LicensedFeatures);
                    stream.Import();
                    streams.Add(stream);
                }
                return streams;
            }
        }

        /// <summary>
        /// Iterates the blocks of the binary file beside the log (opened on first use).
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public LogBlockIterator BinaryIterator
        {
            get
            {
                if (_binaryIterator == null)
                {
                    string binaryPath = Path.ChangeExtension(FilePath, BinaryExtension);
                    if (!File.Exists(binaryPath))
                    {
                        throw new TargetStreamException(string.Format(ModelsImpl.NoBinaryDataErrorFmt, binaryPath));
                    }
                    _binaryIterator = new LogFileParser(binaryPath).Parse();
                }
                return _binaryIterator;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        internal static string Prefix
        {
            get { return _prefix; }
        }

        [XmlIgnore]
        [Browsable(false)]
        internal static System.Xml.XmlQualifiedName[] QualifiedNamespaces
        {
            get { return _namespaces.ToArray(); }
        }

        protected override XmlSerializer Serializer
        {
            get { return _serializer; }
        }

        protected override XmlSerializerNamespaces Namespaces
        {
            get { return _namespaces; }
        }

        protected override XmlSchemaSet Schemas
        {
            get { return _schemas; }
        }

        #endregion

        #region Methods

        public bool HasInstance(Guid instanceID)
        {
            return _RCDLogHeader != null && _RCDLogHeader.FieldID == instanceID;
        }

        public void ProcessSpatialLayers()
        {
            ProcessSpatialLayers(new EquipmentDynamicsInfo(false, false), null);
        }

        public void ProcessSpatialLayers(Delegates.TaskStatusUpdater statusUpdater)
        {
            ProcessSpatialLayers(new EquipmentDynamicsInfo(false, false), statusUpdater);
        }

        public void ProcessSpatialLayers(EquipmentDynamicsInfo equipmentDynamicsInfo)
        {
            ProcessSpatialLayers(equipmentDynamicsInfo, null);
        }

        /// <summary>
        /// Builds the spatial layer of each log block's task region from its binary block.
        /// </summary>
        public void ProcessSpatialLayers(EquipmentDynamicsInfo equipmentDynamicsInfo, Delegates.TaskStatusUpdater statusUpdater)
        {
            MaintainState(delegate
            {
                ProcessBinaryBlocks(equipmentDynamicsInfo, statusUpdater);
            });
        }

        public void ReleaseSpatialLayers()
        {
            foreach (ILogBlock block in _logBlocks)
            {
                InitialBlockType config = block.ConfigBlock as InitialBlockType;
                if (config != null && config._LogTaskRegion != null)
                {
                    config._LogTaskRegion.Release();
                }
            }
            if (_binaryIterator != null)
            {
                _binaryIterator.Dispose();
                _binaryIterator = null;
            }
        }

        public override void Release()
        {
            ReleaseSpatialLayers();
            base.Release();
            _RCDLogHeader = null;
            _RCDLogBlock = null;
            _logBlocks = new List<ILogBlock>();
        }

        public override void SetReferences()
        {
            bool isContractorDocRestricted = LicensedFeatures != null && LicensedFeatures.ContractorDocRestricted;
            CardModelType cardModelType = CurrentDisplayInfo == null ? CardModelType.Rcd : CurrentDisplayInfo.CardModelType;
            LogXpathUtil xpathUtil = null;
            if (IsExported)
            {
                using (FileStream stream = ImportCreator(FilePath))
                {
                    xpathUtil = new LogXpathUtil(stream);
                }
            }

            if (_RCDLogHeader != null)
            {
                _RCDLogHeader.SetReferences();
            }
            if (_RCDLogBlock != null)
            {
                foreach (RCDLogFileRCDLogBlock block in _RCDLogBlock)
                {
                    block.SetReferences(CardPath, cardModelType, xpathUtil, isContractorDocRestricted);
                }
            }
            _logBlocks = ModelUtil.CreateReadOnlyList<ILogBlock>(_RCDLogBlock);
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (_RCDLogBlock != null)
            {
                foreach (RCDLogFileRCDLogBlock block in _RCDLogBlock)
                {
                    block.ValidateReferences(errors);
                }
            }
            return errors.Count == 0;
        }

        protected override void SetData(RCDLogFile file, bool isInternal)
        {
            language = file.language;
            _RCDLogHeader = file._RCDLogHeader;
            _RCDLogBlock = file._RCDLogBlock;
        }

        protected override void SetTargetStreamProperties(RCDLogFile obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate,
                CanMerge, ImportCreator, ExportCreator);
        }

        /// <summary>A log is written as it was read: its blocks are the serialized fields.</summary>
        protected override void SetModelData()
        {
        }

        protected override string GetImportFilePath()
        {
            using (FileStream fs = ImportCreator(FilePath))
            {
                return DoXmlConversion(new LogXpathUtil(fs),
                    delegate(RallaRia.Core.Util.XpathUtil u) { return ((LogXpathUtil)u).ContainsSequence(); },
                    delegate(string path) { new LogFileConverter(path, SetupFile.Prefix).Convert(); });
            }
        }

        protected override FileInfo[] GetAssociatedFiles()
        {
            List<FileInfo> files = new List<FileInfo>(base.GetAssociatedFiles());
            string binaryPath = Path.ChangeExtension(FilePath, BinaryExtension);
            if (File.Exists(binaryPath))
            {
                files.Add(new FileInfo(binaryPath));
            }
            return files.ToArray();
        }

        /// <summary>
        /// Each log block has a binary block in the same order. The columns of the active
        /// navigation reference, the meters and the sections become spatial values of the task
        /// region's layer; each data row sets them (its time as milliseconds after the task
        /// region's time stamp) and adds the position as a point.
        /// </summary>
        private void ProcessBinaryBlocks(EquipmentDynamicsInfo equipmentDynamicsInfo, Delegates.TaskStatusUpdater statusUpdater)
        {
            LogBlockIterator iterator = BinaryIterator;
            iterator.Reset();
            RCDLogFileRCDLogBlock[] blocks = _RCDLogBlock ?? new RCDLogFileRCDLogBlock[0];
            bool useNullLatency = !equipmentDynamicsInfo.UseStatusTransitionFilter && !equipmentDynamicsInfo.UseHarvestFilter;
            TaskRegionSpatialShapeLayer previous = null;
            for (int i = 0; i < blocks.Length; i++)
            {
                if (!iterator.MoveNext())
                {
                    throw new TargetStreamException(string.Format(ModelsImpl.NoBinaryDataErrorFmt, Name));
                }
                InitialBlockType config = blocks[i]._ConfigBlock;
                InitialBlockTypeLogTaskRegion region = config == null ? null : config._LogTaskRegion;
                if (region == null)
                {
                    continue;
                }
                LogBlock binary = iterator.Current;
                LogBlockDefRow defRow = binary.DefinitionRow;
                region.InitializeSpatialLayer(previous, useNullLatency);
                TaskRegionSpatialShapeLayer layer = (TaskRegionSpatialShapeLayer)region.SpatialLayer;
                Dictionary<string, SpatialValueMap> map = new Dictionary<string, SpatialValueMap>();
                AttachNavigation(config.ActiveNavigationReference as InitialBlockTypeEquipmentConfigurationNavigationReference, defRow, layer, map);
                if (config._EquipmentConfiguration != null)
                {
                    foreach (InitialBlockTypeEquipmentConfiguration equipment in config._EquipmentConfiguration)
                    {
                        foreach (InitialBlockTypeEquipmentConfigurationMeter meter in equipment._Meter ?? new InitialBlockTypeEquipmentConfigurationMeter[0])
                        {
                            meter.AttachBinary(defRow, region, map);
                        }
                        foreach (InitialBlockTypeEquipmentConfigurationSection section in equipment._Section ?? new InitialBlockTypeEquipmentConfigurationSection[0])
                        {
                            section.AttachBinary(defRow, region, map);
                        }
                    }
                }

                string longitude = FindColumn(map, layer.Longitude);
                string latitude = FindColumn(map, layer.Latitude);
                DateTime start = region.LocalTimeStamp;
                string timeColumn = HasColumn(defRow, region.TimeColumnName) ? region.TimeColumnName : null;
                foreach (LogBlockDataRow row in binary.DataRows)
                {
                    // The point first: without latency the values are set on the point's row.
                    if (longitude != null && latitude != null)
                    {
                        layer.AddXY(row.GetDouble(longitude), row.GetDouble(latitude));
                    }
                    if (timeColumn != null)
                    {
                        layer.Time = start.AddMilliseconds(row.GetDouble(timeColumn));
                    }
                    foreach (SpatialValueMap value in map.Values)
                    {
                        SetValue(value, row);
                    }
                    layer.DataRowComplete();
                }
                layer.CompleteQueuing();
                previous = layer;
                if (statusUpdater != null)
                {
                    statusUpdater(100 * (i + 1) / blocks.Length);
                }
            }
        }

        private static void AttachNavigation(InitialBlockTypeEquipmentConfigurationNavigationReference nav, LogBlockDefRow defRow,
            TaskRegionSpatialShapeLayer layer, IDictionary<string, SpatialValueMap> map)
        {
            if (nav == null)
            {
                return;
            }
            nav.Latitude = AttachNumber(nav.LatitudeColumn, defRow, layer, map);
            nav.Longitude = AttachNumber(nav.LongitudeColumn, defRow, layer, map);
            nav.Heading = AttachNumber(nav.HeadingColumn, defRow, layer, map);
            nav.DeltaDistance = AttachNumber(nav.DeltaDistanceColumn, defRow, layer, map);
            nav.Elevation = AttachNumber(nav.ElevationColumn, defRow, layer, map);
            nav.GPSAccuracy = AttachNumber(nav.GPSAccuracyColumn, defRow, layer, map);
            nav.GPSVerticalAccuracy = AttachNumber(nav.GPSVerticalAccuracyColumn, defRow, layer, map);
            RallaRia.RepresentationSystem.DefinedTypeColumn signal = nav.SignalTypeColumn;
            if (signal != null && HasColumn(defRow, signal.ColumnId) && !map.ContainsKey(signal.ColumnId) && nav.SignalTypeRepresentation != null)
            {
                nav.SignalType = layer.AddSpatialValueDefinedType(nav.SignalTypeRepresentation, null);
                map.Add(signal.ColumnId, new SpatialValueMap(signal.ColumnId, nav.SignalType));
            }
        }

        private static ISpatialValueRepresentationNumber AttachNumber(RallaRia.RepresentationSystem.VariableRepresentationColumn column,
            LogBlockDefRow defRow, TaskRegionSpatialShapeLayer layer, IDictionary<string, SpatialValueMap> map)
        {
            if (column == null || !HasColumn(defRow, column.ColumnId) || map.ContainsKey(column.ColumnId))
            {
                return null;
            }
            RallaRia.RepresentationSystem.VariableRepresentation vr = ModelUtil.GetVr(column);
            RallaRia.UnitSystem.UnitOfMeasure uom = ModelUtil.GetUom(column);
            if (vr == null || uom == null)
            {
                return null;
            }
            ISpatialValueRepresentationNumber value = layer.AddSpatialValueRepresentationNumber(vr, uom, uom, null);
            map.Add(column.ColumnId, new SpatialValueMap(column.ColumnId, value));
            return value;
        }

        private static string FindColumn(IDictionary<string, SpatialValueMap> map, ISpatialValue value)
        {
            foreach (SpatialValueMap entry in map.Values)
            {
                if (value != null && ReferenceEquals(entry.SpatialValue, value))
                {
                    return entry.BinaryColumnName;
                }
            }
            return null;
        }

        private static void SetValue(SpatialValueMap map, LogBlockDataRow row)
        {
            ISpatialValueRepresentationNumber number = map.SpatialValue as ISpatialValueRepresentationNumber;
            ISpatialValueDefinedType definedType = map.SpatialValue as ISpatialValueDefinedType;
            ISpatialValueNumber plain = map.SpatialValue as ISpatialValueNumber;
            if (number != null)
            {
                number.Value = new RallaRia.RepresentationSystem.VariableNumber(number.VariableRepresentation,
                    new RallaRia.UnitSystem.BaseNumber(row.GetDouble(map.BinaryColumnName), number.SourceUnitOfMeasure));
            }
            else if (definedType != null)
            {
                RallaRia.RepresentationSystem.DefinedRepresentation dr = definedType.DefinedRepresentation;
                definedType.Value = new RallaRia.RepresentationSystem.DefinedTypeValue(dr, dr.EnumerationMembers[row.GetString(map.BinaryColumnName)]);
            }
            else if (plain != null)
            {
                plain.Value = new RallaRia.UnitSystem.BaseNumber(row.GetDouble(map.BinaryColumnName), plain.SourceUnitOfMeasure);
            }
        }

        private static bool HasColumn(LogBlockDefRow defRow, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                foreach (LogBlockDefCol column in defRow.Columns)
                {
                    if (column.Name == name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private IEnumerable<InitialBlockTypeLogTaskRegionOperation> GetOperations()
        {
            if (_RCDLogBlock == null)
            {
                yield break;
            }
            foreach (RCDLogFileRCDLogBlock block in _RCDLogBlock)
            {
                if (block._ConfigBlock != null && block._ConfigBlock._LogTaskRegion != null &&
                    block._ConfigBlock._LogTaskRegion._Operation != null)
                {
                    foreach (InitialBlockTypeLogTaskRegionOperation op in block._ConfigBlock._LogTaskRegion._Operation)
                    {
                        yield return op;
                    }
                }
            }
        }

        private static bool ContainsFile(IEnumerable<FileInfo> files, string path)
        {
            foreach (FileInfo file in files)
            {
                if (string.Equals(file.FullName, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
