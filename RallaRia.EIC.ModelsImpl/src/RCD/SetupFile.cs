namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  using System;
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.IO;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;
  using RallaRia.EIC.Models.RCD;
  using RallaRia.EIC.Models.RCD.Enums;
  using RallaRia.EIC.Models.RCD.Setup;
  using RallaRia.EIC.ModelsImpl.DataModels.RCD.Accumulators;
  using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
  using RallaRia.EIC.ModelsImpl.DataModels;
  using RallaRia.EIC.Models;
  using RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter;
  using RallaRia.EIC.ModelsImpl.Licensing;
  using RallaRia.EIC.Tools.Util;

  [Serializable]
  [DesignerCategoryAttribute("code")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [XmlRoot(Namespace = "urn:schemas-rallaria-com:RCD:Setup", IsNullable = false)]
  public class SetupFile : RcdStream<SetupFile>, ISetupStream
  {
    [XmlElement("SourceApp")]
    public SourceAppVersionInfoType _SourceApp;

    [XmlElement("Setup")]
    public SetupType _Setup;

    [XmlAttribute]
    [DefaultValue("en-US")]
    public string language;

      private const string _modelCategory = "Setup Stream Model";
      private const string _prefix = "rcdsetup";
      private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(SetupFile));
      private static readonly XmlSerializerNamespaces _serializerNamespaces = new XmlSerializerNamespaces();
      private static readonly XmlSerializerNamespaces _qualifiedNamespaces;
      private static readonly XmlSchemaSet _schemas = new XmlSchemaSet();

      private ISetup _setup;

      static SetupFile()
    {
      _serializerNamespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
      _serializerNamespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
      _serializerNamespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
      _serializerNamespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
      _serializerNamespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

      _qualifiedNamespaces = new XmlSerializerNamespaces(_serializerNamespaces);
      _qualifiedNamespaces.Add(_prefix, "urn:schemas-rallaria-com:RCD:Setup");

      _schemas.Add("urn:schemas-rallaria-com:BasicTypes", XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
      _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
      _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
      _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
      _schemas.Compile();
    }

    public SetupFile()
    {
      language = "en-US";
    }

    public SetupFile(Guid hostID,
      string cardPath, 
      string filePath, 
      FileStreamCreator importCreator,
      ExportFileStreamCreator exportCreator, 
      LicensedFeatures features,
      DisplayInfo displayInfo)
      : base(TargetStreamType.Setup, hostID, cardPath, filePath, true, true, false, DefaultEncoding, importCreator, exportCreator, features, displayInfo)
    {
      _SourceApp = InstalledSourceAppVersion;
    }

    [XmlIgnore]
    public override string Alias
    {
      get { return ModelsImpl.SetupAlias; }
    }

    [XmlIgnore]
    public override IFileSchemaVersion FileSchemaVersion
    {
      get 
      {
        if (_Setup == null)
        {
          return null;
        }

        return _Setup._FileSchemaVersion;
      }
    }

    [XmlIgnore]
    public override ISourceAppVersionInfo SourceAppVersion
    {
      get { return _SourceApp; }
    }

    [XmlIgnore]
    [DisplayName("Setup")]
    [Category(_modelCategory)]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ISetup Setup
    {
      get { return _setup; }
      set 
      {
        ModelUtil.VerifyNotNull(value, "Setup");
        _setup = value;
        CopyToRcdArray(ref _Setup, _setup, CurrentDisplayInfo);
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
        internal static XmlQualifiedName[] QualifiedNamespaces
        {
            get { return _qualifiedNamespaces.ToArray(); }
        }

        public override void Release()
        {
            base.Release();
            _SourceApp = null;
            _Setup = null;
        }

        public override void SetReferences()
        {
            if (_Setup != null)
            {
                _Setup.SetReferences();
            }
        }

        public override bool ValidateReferences(
            System.Collections.Generic.ICollection<string> errors)
        {
            if (_Setup != null)
            {
                return _Setup.ValidateReferences(errors);
            }

            return true;
        }

        internal static void SetData(SetupFile target, 
            SetupFile source, bool isInternal)
        {
            target.language = source.language;
            target._Setup = source._Setup;
            target._SourceApp = source._SourceApp;
        }

        protected override XmlSerializer Serializer
        {
            get { return _serializer; }
        }

        protected override XmlSerializerNamespaces Namespaces
        {
            get { return _serializerNamespaces; }
        }

        protected override XmlSchemaSet Schemas
        {
            get { return _schemas; }
        }

        protected override bool InternalImportNeeded
        {
            get { return false; }
        }

        private void InitSourceApp()
        {
            _SourceApp = InstalledSourceAppVersion;

            if (_Setup != null)
            {
                if (_Setup.Synchronization != null)
                {
                    if (_Setup.Synchronization._NodeVersions.Length > 0)
                    {
                        _Setup.Synchronization._NodeVersions[0].uuid = ModelUtil.ConvertGuid(HostID);
                    }
                }
            }
        }

        protected override void SetData(SetupFile file, bool isInternal)
        {
            SetData(this, file, isInternal);
        }

        protected override void SetTargetStreamProperties(SetupFile obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, 
                CanImport, CanExport, CanValidate, CanMerge, ImportCreator, ExportCreator);
        }

        protected override void DoExport(Stream stream, bool merge, bool validate)
        {
            SetModelData();
            base.DoExport(stream, merge, validate);
        }

        protected override void DoImport(System.IO.Stream stream, bool merge, bool validate, bool isInternal)
        {
            base.DoImport(stream, merge, validate, isInternal);

            if (_Setup != null)
            {
                _setup = new SetupAccumulator((LicensedFeatures)LicensedFeatures);
                SetupType.Set(_setup, _Setup, CurrentDisplayInfo);
            }
            else // _Setup == null
            {
                _setup = null;
            }
        }

        protected override MemoryStream DoMerge(System.IO.Stream first, System.IO.Stream second)
        {
            throw new NotSupportedException();
        }

        protected override string GetImportFilePath()
        {
          using (FileStream fs = ImportCreator(FilePath))
          {
            return DoXmlConversion(
                new SetupXpathUtil(fs, true),
                s => ((SetupXpathUtil)s).ContainsInvalidOperationalValues,
                Convert);
          }
        }

        protected override void SetModelData()
        {
            CopyToRcdArray(ref _Setup, _setup, CurrentDisplayInfo);
            ResolveTaskAndJobVerifiers();
            InitSourceApp();
        }

        private void ResolveTaskAndJobVerifiers()
        {
            if (_Setup != null)
            {
                if (_Setup._Task != null)
                {
                    foreach (SetupTypeTask setupTypeTask in _Setup._Task)
                    {
                        if (setupTypeTask._Operation != null)
                        {
                            foreach (TaskBaseTypeOperation item in setupTypeTask._Operation)
                            {
                                item.ProductVerifier = FindItemWithRef;
                            }
                        }
                    }
                }

                if (_Setup._Job != null)
                {
                    foreach (JobType jobType in _Setup._Job)
                    {
                        if (jobType._JobTask != null)
                        {
                            if (jobType._JobTask._Operation != null)
                            {
                                foreach (TaskBaseTypeOperation item in jobType._JobTask._Operation)
                                {
                                    item.ProductVerifier = FindItemWithRef;
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool FindItemWithRef(Guid guid)
        {
            if (_Setup.FindCropVariety(guid) != null)
            {
                return true;
            }

            if (_Setup.FindProduct(guid) != null)
            {
                return true;
            }

            if (_Setup.FindProductMix(guid) != null)
            {
                return true;
            }

            return false;
        }

        #region Setup Conversions
        private static void Convert(string filePath)
        {
            new SetupFileConverter(filePath).Convert();
        }

        private static void CopyToRcdArray(ref SetupType setupType, 
            ISetup accumulator, DisplayInfo displayInfo)
        {
            if (accumulator != null)
            {
                setupType = SetupType.Create(accumulator, displayInfo);
            }
            else // accumulator == null
            {
                setupType = null;
            }
        }
        #endregion
    }

  [Serializable]
  [DesignerCategoryAttribute("code")]
  [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [XmlType(Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
  public class RecordedOperationType
  {
      [XmlElement]
      public RecordedOperationTypeDtOperationClass dtOperationClass;

      [XmlElement("CropRef", typeof(EntityDefinedRefType))]
      [XmlElement("ProductRef", typeof(EntityReplicationRefType))]
      [XmlElement("ProductMix", typeof(ProductMixUseType))]
      public object _Item;

      [XmlElement("DefinedTypeInstanceRef", typeof(DefinedTypeRepresentationValue))]
      [XmlElement("MeterRef", typeof(RecordedOperationTypeMeterRef))]
      [XmlElement("PrescriptionUse", typeof(RecordedOperationTypePrescriptionUse))]
      [XmlElement("UserDefinedTypeInstanceRef", typeof(EntityReplicationRefType))]
      public object[] _Items;

      [XmlElement("LoadIdentityRef")]
      public RecordedOperationTypeLoadIdentityRef _LoadIdentityRef;

      [XmlElement("Lot")]
      public RecordedOperationTypeLot[] _Lot;

      [XmlElement("Module")]
      public RecordedOperationTypeModule _Module;

      [XmlElement("TankNumber")]
      public uint _TankNumber;

      [XmlIgnore]
      public bool _TankNumberSpecified;

      [XmlElement("InoculantDosingHighRef")]
      public EntityReplicationRefType _InoculantDosingHighRef;

      [XmlElement("InoculantDosingLowRef")]
      public EntityReplicationRefType _InoculantDosingLowRef;

      [XmlElement("TankFillCalculatorRef")]
      public RecordedOperationTypeTankFillCalculatorRef _TankFillCalculatorRef;
  }
}
