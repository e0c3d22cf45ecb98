namespace RallaRia.EIC.ModelsImpl.DataModels
{
    using System;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Models.GSx;
    using RallaRia.EIC.Models.GSx.Enums;
    using RallaRia.EIC.Models.GSx.Common;
    using RallaRia.EIC.Models.GSx.Export;
    using RallaRia.EIC.Models.GSx.Import;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.ModelsImpl.DataModels.GSD4;
    using System.Xml.Serialization;
    using System.IO;
    using RallaRia.EIC.Models.GSx.FileParser;


    /// <summary>
    /// Base for GSx card streams. It keeps provider identity, turns provider properties into export
    /// Parameters, and labels the stream with client, farm and field names read from the card's
    /// setup data.
    /// </summary>
    public abstract class GSxStream : TargetStream, IGSxStream
    {
        private TargetStreamType type;
        private Parameters parameters;
        private NameValueCollection providerProperties;
        private System.Guid providerId;
        private string providerName;
        private Version providerVersion;
        protected string _clientName = string.Empty;
        protected string _farmName = string.Empty;
        protected string _fieldName = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        protected GSxStream(TargetStreamType type, Guid hostID, string cardPath, string filePath, bool canImport, bool canExport,
            Guid providerID, string providerName, Version providerVersion,
            FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(hostID, cardPath, filePath, GetName(filePath), canImport, canExport, false, false, importCreator, exportCreator, features, null)
        {
            this.type = type;
            this.providerId = providerID;
            this.providerName = providerName;
            this.providerVersion = providerVersion;

            // This starts with an empty collection, so Parameters ends up holding only the
            // internal CardPath and CardFormat entries.
            providerProperties = new NameValueCollection();
            SetParameters(providerProperties);
        }

        /// <summary>
        /// Exported GSXtream objects cannot be copied
        /// </summary>
        [XmlIgnore]
        [Category("\tGeneral Info")]
        [DisplayName("Can Copy?")]
        public override bool CanCopy
        {
            get { return false; }
        }

        /// <summary>
        /// Exported GSxStream objects can be deleted
        /// </summary>
        [XmlIgnore]
        [Category("\tGeneral Info")]
        [DisplayName("Can Delete?")]
        public override bool CanDelete
        {
            get { return true; }
        }

        /// <summary>
        /// The type of stream we are encapsulating
        /// </summary>
        [DisplayName("Stream Type")]
        [Category("\tGeneral Info")]
        [XmlIgnore]
        public TargetStreamType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Allows storage of arbitrary name value pairs for plug-in implementations
        /// to store data that may not be standard across other plug-ins or across
        /// versions of the same plug-in.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public NameValueCollection ProviderProperties
        {
            get { return providerProperties; }
            set
            {
                // Null is refused because SetParameters reads properties.Count.
                if (value == null)
                    throw new ArgumentNullException("ProviderProperties");
                providerProperties = value;
                // Changing the properties rebuilds Parameters from scratch, so values edited on
                // the old Parameters object are lost.
                SetParameters(value);
            }
        }

        /// <summary>
        /// Allows information to be stored describing which plug-in this object belongs to
        /// </summary>
        [XmlIgnore]
        [DisplayName("Provider ID")]
        [Category("\tGeneral Info")]
        public Guid ProviderID
        {
            get { return providerId; }
        }

        /// <summary>
        /// Allows information to be stored describing the name of the plug in this object
        /// belongs to.
        /// </summary>
        [DisplayName("Provider Name")]
        [XmlIgnore]
        [Category("\tGeneral Info")]
        public string ProviderName
        {
            get { return providerName; }
        }

        /// <summary>
        /// Allows the version of the provider in which this stream was exported
        /// to be stored.
        /// </summary>
        [XmlIgnore]
        [Category("\tGeneral Info")]
        [DisplayName("Provider Version")]
        public Version ProviderVersion
        {
            get { return providerVersion; }
        }

        /// <summary>
        /// Alias returns CCFT name of importable TLG. Returns Display name if CCFT name is not available.
        /// </summary>
        [Category("\tGeneral Info")]
        [XmlIgnore]
        public override string Alias
        {
            get
            {
                if (File.Exists(this.FilePath))
                {
                    // Reading Alias opens and parses the file every time. Names fall back to
                    // "Client 3" style labels and are never empty, so the CFFT name is used
                    // whenever Initialize ran. Initialize does nothing unless this stream
                    // implements IGSxImportModel.
                    Initialize();
                    if (!string.IsNullOrEmpty(_clientName) && !string.IsNullOrEmpty(_farmName) &&
                        !string.IsNullOrEmpty(_fieldName))
                    {
                        return GetCfftName(_clientName, _farmName, _fieldName, string.Empty);
                    }
                }
                return base.Alias;
            }
        }

        /// <summary>
        /// Calls export with no stream specified so that it will use the name of the file as the export path
        /// </summary>
        /// <param name="merge"></param>
        /// <param name="validate"></param>
        public override void Export(bool merge, bool validate)
        {
            // The merge and validate arguments apply only where CanMerge and CanValidate allow
            // them.
            Export((Stream)null, merge && CanMerge, validate && CanValidate);
        }

        /// <summary>
        /// GS1 Export streams do not require an import option
        /// </summary>
        /// <summary>
        /// A GSx stream exports (to any display) exactly when it can export at all.
        /// </summary>
        public override bool SupportsExport(DisplayInfo displayInfo, out string reasonNotSupported)
        {
            reasonNotSupported = CanExport ? string.Empty : String.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "export");
            return CanExport;
        }

        /// <summary>
        /// Whether the card keeps each client in its own folder: the CardFormat parameter that the
        /// writers read.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool IsMultiClient
        {
            get { return String.Compare("MultiClient", Convert.ToString(parameters["CardFormat"].Value, CultureInfo.InvariantCulture), true, CultureInfo.InvariantCulture) == 0; }
            set { parameters["CardFormat"].Value = value ? "MultiClient" : "SingleClient"; }
        }

        protected override bool InternalImportNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Configuration info for export
        /// </summary>
        protected Parameters Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// This stream type cannot be exported back to GS1
        /// </summary>
        protected override void DoExport(DisplayInfo display, bool merge, bool validate, Guid hostId)
        {
            // Throws on every call, so no GSx stream supports backward export.
            throw new NotSupportedException(String.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "backward export"));
        }

        /// <summary>
        /// Reads our facade model using the specified reader
        /// </summary>
        /// <param name="reader">The reader</param>
        /// <returns>The import model</returns>
        protected GsxImportModelRoot ReadImportModel(IReader reader)
        {
            try
            {
                // Close runs in finally even if Open or ReadAll throws. ReadAll returns null if
                // the result is not a GsxImportModelRoot.
                reader.Open(this);
                return reader.ReadAll() as GsxImportModelRoot;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Shallow copies member data from one instance to another
        /// </summary>
        /// <param name="toSet">The stream to set</param>
        /// <param name="toCopy">The stream to copy from</param>
        protected static void Set(GSxStream toSet, GSxStream toCopy)
        {
            Set(toSet as TargetStream, toCopy as TargetStream);
        }

        /// <summary>
        /// Copies any optional properties from the name value collection to
        /// our parameters collection member.
        /// </summary>
        /// <param name="properties"></param>
        protected virtual void SetParameters(NameValueCollection properties)
        {
            // A new Parameters object replaces the old one each time, so keys from earlier
            // property sets do not carry over.
            this.parameters = new Parameters();

            for (int i = 0; i < properties.Count; i++)
            {
                String key = properties.GetKey(i);
                String val = properties.Get(i);

                Parameter toAdd = new Parameter();

                toAdd.Name = key;
                toAdd.DisplayName = key;
                toAdd.Value = val;
                parameters.Add(toAdd);
            }
            // Runs last so CardPath always overrides any CardPath provider property.
            SetInternalParameters();
        }

        /// <summary>
        /// Adds a parameter with its default value, or sets the value of the one of that name.
        /// </summary>
        protected void AddParameter(string name, string value)
        {
            Parameter param = parameters[name];
            if (param == null)
            {
                param = new Parameter(name);
                param.DisplayName = name;
                parameters.Add(param);
            }
            param.Value = value;
        }

        private void SetInternalParameters()
        {
            Parameter param = new Parameter("CardPath");

            // Removed and added again so the value always comes from the current CardPath.
            if (parameters.Contains(param))
            {
                parameters.Remove(param);
            }

            param.DisplayName = "CardPath";
            param.Value = CardPath;
            parameters.Add(param);

            param = new Parameter("CardFormat");
            param.DisplayName = "CardFormat";
            param.Value = "MultiClient";

            // Unlike CardPath, a CardFormat supplied in the provider properties is kept;
            // "MultiClient" is only a default.
            if (!parameters.Contains(param))
            {
                parameters.Add(param);
            }
        }

        /// <summary>
        /// Initialize General Info properties based on parsed data
        /// </summary>
        protected void Initialize()
        {
            if ((this is IGSxImportModel) && File.Exists(this.FilePath))
            {
                FileStream fs = null;
                BinaryReader br = null;
                try
                {
                    fs = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    br = new BinaryReader(fs);

                    Signature signature = new Signature();
                    signature.ReadSignature(br);

                    int clientID = signature.ClientId;
                    int farmID = signature.FarmId;
                    int fieldID = signature.FieldId;

                    string clientName = string.Empty;
                    string farmName = string.Empty;
                    string fieldName = string.Empty;
                    string cardPath = string.Empty;

                    String[] directories =
                        Path.GetDirectoryName(this.FilePath).Split(Path.DirectorySeparatorChar);

                    // This rebuilds the card root by dropping "pfdata" (matched
                    // case-insensitively) and any 8-character folder starting with "CL" (matched
                    // case-sensitively). For example, E:\pfdata\CL000001 becomes E:\.
                    foreach (String directory in directories)
                    {
                        if (string.Compare(directory, "pfdata", true, CultureInfo.InvariantCulture) == 0)
                            continue;

                        // Segments like this are skipped anywhere in the path, not only at the
                        // end.
                        if (directory.StartsWith("CL") && directory.Length == 8)
                            continue;

                        // The separator is added after the first segment so a drive letter like
                        // "E:" becomes the root "E:\" and not a drive-relative path.
                        if (cardPath.Length == 0)
                            cardPath = directory + Path.DirectorySeparatorChar;
                        else
                            cardPath = Path.Combine(cardPath, directory);
                    }

                    SetupDataLocator dataLocator = new SetupDataLocator(cardPath);
                    ClientEntity cEntity = dataLocator.LocateClient(clientID);
                    // The lookups are nested: a farm is searched only under a client that was
                    // found, and a field only under a farm that was found. Any name not found
                    // stays empty, and SetCCFTName replaces it with an ID-based label.
                    if (cEntity != null)
                    {
                        clientName = cEntity.Name;

                        FarmEntity fEntity = dataLocator.LocateFarm(farmID, cEntity);

                        if (fEntity != null)
                        {
                            farmName = fEntity.Name;

                            FieldEntity fldEntity = dataLocator.LocateField(fieldID, fEntity);

                            if (fldEntity != null)
                                fieldName = fldEntity.Name;
                        }
                    }

                    // The fourth ID and the last name are always 0 and empty here.
                    CFFTEntity cfftEntity = new CFFTEntity(clientID, farmID, fieldID, 0, clientName, farmName, fieldName, string.Empty);
                    this.SetCfftName(cfftEntity);
                }
                finally
                {
                    // The reader is closed before the FileStream. Both are null-checked because
                    // either constructor may throw.
                    if (br != null)
                    {
                        br.Close();
                    }
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                
            }
        }

        /// <summary>
        /// Initialize field members from the CFFT entity.
        /// </summary>
        /// <param name="cfftEntity">Client, farm and field information</param>
        protected void SetCfftName(CFFTEntity cfftEntity)
        {
            // Empty names become "Client ", "Farm " or "Field " plus the ID, so after this call
            // none of the three fields is empty. For example, client ID 7 with no name gives
            // "Client 7".
            if (string.IsNullOrEmpty(cfftEntity.ClientName))
            {
                _clientName = "Client " + cfftEntity.ClientId;
            }
            else
            {
                _clientName = cfftEntity.ClientName;
            }

            if (string.IsNullOrEmpty(cfftEntity.FarmName))
            {
                _farmName = "Farm " + cfftEntity.FarmId;
            }
            else
            {
                _farmName = cfftEntity.FarmName;
            }

            if (string.IsNullOrEmpty(cfftEntity.FieldName))
            {
                _fieldName = "Field " + cfftEntity.FieldId;
            }
            else
            {
                _fieldName = cfftEntity.FieldName;
            }
        }
    }
}
