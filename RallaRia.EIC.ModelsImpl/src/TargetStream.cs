/*
 * Defines the abstract base for a stream-backed model object that reads from and writes to a file
 * at FilePath, or to a caller-supplied stream. Every public import, export, copy, delete and
 * validate call follows the same order: run the Verify* checks, then the Prepare* hook, then the
 * Do* hook. Subclasses override the Prepare* and Do* hooks to do the real work. The imported flag
 * is the main state shared between calls: import paths set it, Release clears it, and
 * MaintainState uses it to undo an import that only one operation needed. The capability flags,
 * paths and stream-creator delegates come from the constructor, SetTargetStreamProperties,
 * Initialize (from a proxy) or Set (from another instance).
 */
namespace RallaRia.EIC.ModelsImpl
{
    using System;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Tools.Util;
    using System.Xml.Serialization;
    using System.Xml.XPath;
    using System.Xml.Schema;
    using System.Security.Cryptography;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ComponentModel;
    using RallaRia.EIC.Tools.Util.Delegates;
    using System.IO;

    public abstract class TargetStream : MarshalByRefObject,
                                         ITargetStream,
                                         ModelsRemoter.ITargetStreamProxy
    {
        #region Constants
        /// <summary>
        /// The leading tabs change how category names sort in an ordinal comparison. A name with
        /// more tabs sorts first, so Version sorts before Path, and Path before General.
        /// </summary>
        protected const string GeneralCategory = "\tGeneral Info";
        protected const string PathCategory = "\t\tFile Path Info";
        protected const string VersionCategory = "\t\t\tVersion Info";
        #endregion

        #region Data Member Specs
        private string m_cardPath;
        private string m_farmFolderName;
        private string m_filePath;
        private string m_name;
        private bool m_imported;
        private bool m_canImport;
        private bool m_canExport;
        private bool m_canValidate;
        private bool m_canMerge;
        private Guid m_hostID;
        private LicensedFeatures m_licensedFeatures;
        private FileStreamCreator m_streamCreator;
        private ExportFileStreamCreator m_exportCreator;
        /// <summary>
        /// Collects messages added by ValidationHandler. Set can replace this with another
        /// instance's list, and then both objects share one list.
        /// </summary>
        private List<string> m_errors = new List<string>();
        /// <summary>
        /// Read once per process. The null-conditional leaves it null if no executing assembly is
        /// returned, and AssemblyVersion then yields null.
        /// </summary>
        private static readonly AssemblyName m_assemblyName = Assembly.GetExecutingAssembly()?.GetName();
        /// <summary>
        /// One static hasher is shared by every TargetStream instance. UniqueHash uses it.
        /// </summary>
        private static readonly HashAlgorithm m_hasher = new MD5CryptoServiceProvider();
        #endregion

        #region Callback Funcs
        /// <summary>
        /// SafeConvert uses this to rewrite the temporary copy of a file in place.
        /// </summary>
        protected delegate void LegacyConverter(string filePath);
        /// <summary>
        /// SafeImportStreamHandler passes the opened import stream to this handler, and disposes
        /// the stream when the handler returns.
        /// </summary>
        protected delegate void StreamHandler(Stream stream);
        protected delegate bool XpathUtilValidator(XpathUtil util);
        #endregion

        #region Delegates
        /// <summary>
        /// Used as a parameterless callback by MaintainState (the wrapped work) and by ExportWork
        /// (cleanup that runs only on failure).
        /// </summary>
        public delegate void TargetStreamMethodInvoker();
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with the imported flag cleared. The folder name is derived from filePath, so a
        /// later path change must go through SetTargetStreamProperties or Initialize to keep the
        /// two in step.
        /// </summary>
        protected TargetStream(Guid hostID,
                               string cardPath,
                               string filePath,
                               string name,
                               bool canImport,
                               bool canExport,
                               bool canValidate,
                               bool canMerge,
                               FileStreamCreator importCreator,
                               ExportFileStreamCreator exportCreator,
                               LicensedFeatures features)
        {
            m_hostID = hostID;
            m_cardPath = cardPath;
            m_filePath = filePath;
            m_farmFolderName = FileUtil.GetFolderName(filePath);
            m_name = name;
            m_imported = false;
            m_canImport = canImport;
            m_canExport = canExport;
            m_canValidate = canValidate;
            m_canMerge = canMerge;
            m_streamCreator = importCreator;
            m_exportCreator = exportCreator;
            m_licensedFeatures = features;
        }
        #endregion

        #region Properties
        #region Public
        [Browsable(false)]
        [XmlIgnore]
        public Version AssemblyVersion => m_assemblyName?.Version;

        [Browsable(false)]
        [XmlIgnore]
        public Guid HostID => m_hostID;

        [Category(GeneralCategory)]
        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        [DisplayName("Licensed Features")]
        public ILicensedFeatures LicensedFeatures => m_licensedFeatures;

        #region Path Related
        [Category(PathCategory)]
        [DisplayName("Card Path")]
        [XmlIgnore]
        public string CardPath => m_cardPath;

        [Category(PathCategory)]
        [DisplayName("File Path")]
        [XmlIgnore]
        public string FilePath => m_filePath;

        /// <summary>
        /// Returns an empty string when no file exists at FilePath. MapCardPathToFilePath relies on
        /// the file existing, which VerifyCopyCapability checks first.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string FileName => GetFileName(m_filePath);
        #endregion

        #region Identification
        [Category(GeneralCategory)]
        [XmlIgnore]
        public string Name => m_name;

        [Category(GeneralCategory)]
        [XmlIgnore]
        public virtual string Alias => m_name;

        /// <summary>
        /// The value comes from the file's last write time. It throws TargetStreamException when
        /// nothing exists at FilePath.
        /// </summary>
        [Category(GeneralCategory)]
        [XmlIgnore]
        public virtual DateTime CreatedDateTime
        {
            get
            {
                if (IsExported)
                {
                    return
                    (new FileInfo(FilePath)).LastWriteTime;
                }
                else
                {
                    throw
                    new TargetStreamException(
                        string.Format(ModelsImpl.TargetStreamNotExportedErrorFmt,
                                      "get date/time"));
                }
            }
        }

        /// <summary>
        /// Placeholder {0} of AliasFormat. GetCFFTName also trims one trailing copy of it.
        /// </summary>
        private char m_aliasSeparator = '/';
        [Browsable(false)]
        [XmlIgnore]
        public char AliasSeparator
        {
            get => m_aliasSeparator;
            set => m_aliasSeparator = value;
        }

        /// <summary>
        /// Index 0 is the separator, and 1 to 4 are client, farm, field and task. For example,
        /// "A","B","C","D" with '/' gives "A/B/C/D".
        /// </summary>
        private string m_aliasFormat = "{1}{0}{2}{0}{3}{0}{4}";
        [Browsable(false)]
        [XmlIgnore]
        public string AliasFormat
        {
            get => m_aliasFormat;
            set => m_aliasFormat = value;
        }
        #endregion

        #region Capabilities
        /// <summary>
        /// Combines the configured flag with a live file check, so this turns false when the file
        /// at FilePath is removed.
        /// </summary>
        [Category(GeneralCategory)]
        [DisplayName("Can Import?")]
        [XmlIgnore]
        public bool CanImport =>
            m_canImport && File.Exists(m_filePath);

        [Category(GeneralCategory)]
        [DisplayName("Can Export?")]
        [XmlIgnore]
        public bool CanExport => m_canExport;

        [Category(GeneralCategory)]
        [DisplayName("Can Validate?")]
        [XmlIgnore]
        public bool CanValidate => m_canValidate;

        [Category(GeneralCategory)]
        [DisplayName("Can Merge?")]
        [XmlIgnore]
        public bool CanMerge => m_canMerge;

        [Category(GeneralCategory)]
        [DisplayName("Can Copy?")]
        [XmlIgnore]
        public abstract bool CanCopy { get; }

        [Category(GeneralCategory)]
        [DisplayName("Can Delete?")]
        [XmlIgnore]
        public abstract bool CanDelete { get; }
        #endregion

        /// <summary>
        /// Import paths set this to true, and Release clears it. The private setter keeps outside
        /// code from faking an import.
        /// </summary>
        [Category(GeneralCategory)]
        [DisplayName("Is Imported?")]
        [XmlIgnore]
        public bool IsImported
        {
            get
            {
                return m_imported;
            }
            private set
            {
                m_imported = value;
            }
        }

        /// <summary>
        /// Checks the disk on every read, not a stored flag. Copy, UniqueHash and CreatedDateTime
        /// all depend on it.
        /// </summary>
        [Category(GeneralCategory)]
        [DisplayName("Is Exported?")]
        [XmlIgnore]
        public bool IsExported
        {
            get
            {
                return File.Exists(FilePath);
            }
        }

        /// <summary>
        /// Throws NotSupportedException when validation is not allowed, instead of returning false.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual bool IsValid
        {
            get
            {
                VerifyValidationCapability(true);
                return ModelUtil.IsValid(this);
            }
        }

        /// <summary>
        /// Keeps only the entries from GetAssociatedFiles that exist on disk. An empty array means
        /// none exist.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public FileInfo[] AssociatedFiles
        {
            get
            {
                return
                    CollapseValidFileInfos(GetAssociatedFiles());
            }
        }

        /// <summary>
        /// Missing files add zero. For example, one existing 1,000-byte file and one missing file
        /// give 1000.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual long ApproximateSize
        {
            get
            {
                long ret = 0L;
                foreach (FileInfo fi in GetAssociatedFiles())
                {
                    ret += fi.Exists ? fi.Length : 0L;
                }
                return ret;
            }
        }

        /// <summary>
        /// The throw expression inside the ternary fires before any stream is opened when FilePath
        /// does not exist. The stream is disposed after hashing.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public byte[] UniqueHash
        {
            get
            {
                using (Stream stream =
                            IsExported ?
                                ModelUtil.CreateImportStream(FilePath) :
                                throw new NotSupportedException())
                {
                    return m_hasher.ComputeHash(stream);
                }
            }
        }
        #endregion

        #region Protected
        [Browsable(false)]
        [XmlIgnore]
        protected FileStreamCreator ImportCreator => m_streamCreator;

        [Browsable(false)]
        [XmlIgnore]
        protected ExportFileStreamCreator ExportCreator => m_exportCreator;

        /// <summary>
        /// Shares the same backing field as the list ValidationHandler appends to.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        protected List<string> Errors 
        {
            get
            {
                return m_errors;
            }
            set
            {
                m_errors = value;
            }
        }

        /// <summary>
        /// Same backing field as IsImported, but settable by subclasses.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        protected bool Imported
        {
            get
            {
                return m_imported;
            }
            set
            {
                m_imported = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        //made protected so that someone can't arbitrarily override the setting
        protected string FolderName
        {
            get => m_farmFolderName;
            set => m_farmFolderName = value;
        }

        /// <summary>
        /// ImportIfNeeded checks this to decide whether MaintainState must load the file before
        /// running its work.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        protected abstract bool InternalImportNeeded { get; }

        [Browsable(false)]
        [XmlIgnore]
        protected static AssemblyName AssemblyName => m_assemblyName;
        #endregion
        #endregion

        #region Worker Funcs
        #region Public
        #region Stream Operations
        #region With FilePaths
        /// <summary>
        /// File-based imports default to no merge and no validation.
        /// </summary>
        public void Import()
        {
            Import(false);
        }

        public void Import(bool merge)
        {
            Import(merge, false);
        }

        public void Import(bool merge, bool validate)
        {
            ImportFromFile(merge, validate, false);
        }
        #endregion

        #region With Streams
        /// <summary>
        /// Stream-based imports follow the same defaults as the file-based ones.
        /// </summary>
        public void Import(Stream stream)
        {
            Import(stream, false, false);
        }

        public void Import(Stream stream, bool merge)
        {
            Import(stream, merge, false);
        }

        /// <summary>
        /// The stream is passed straight to ImportWork, so the caller keeps ownership and must
        /// dispose it.
        /// </summary>
        public void Import(Stream stream, bool merge, bool validate)
        {
            ImportWork(stream, merge, validate, false);
        }

        /// <summary>
        /// Same steps as ImportWork, except it skips VerifyImportCapability. That check requires a
        /// local file at FilePath, so this path works without one.
        /// </summary>
        public void ProxyImport(Stream stream, bool merge, bool validate)
        {
            VerifyMergeCapability(merge);
            VerifyValidationCapability(validate);
            PrepareForImport();
            DoImport(stream, merge, validate, false);
            IsImported = true;
        }
        #endregion

        #region With FilePaths
        /// <summary>
        /// Unlike import, file and stream exports default to validation on. Export() runs as merge
        /// false, validate true.
        /// </summary>
        public void Export()
        {
            Export(false);
        }

        public void Export(bool merge)
        {
            Export(merge, true);
        }

        /// <summary>
        /// ExportCreator opens the target for FilePath and reports a temp directory and file
        /// through out parameters. The lambda deletes both, but ExportWork invokes it only when the
        /// export throws. The using block disposes the stream in every case.
        /// </summary>
        public virtual void Export(bool merge, bool validate)
        {
            using (FileStream stream =
                ExportCreator(
                    FilePath,
                    out string tempDir,
                    out string tempFile))
            {
                ExportWork(stream,
                           merge,
                           validate,
                           () =>
                           {
                               FileUtil.DeleteIfExists(tempFile);
                               DirUtil.DeleteIfExists(tempDir);
                           });
            }
        }

        public void Export(BackwardCompatibilityInfo info)
        {
            Export(info, false);
        }

        public void Export(BackwardCompatibilityInfo info, bool merge)
        {
            Export(info, merge, true);
        }

        /// <summary>
        /// Checks that info is not null and that merge and validation are allowed. It then calls
        /// the info-based DoExport overload and does not go through ExportWork's stream handling.
        /// </summary>
        public void Export(BackwardCompatibilityInfo info, bool merge, bool validate)
        {
            VerifyBackwardExportCapability(info);
            VerifyMergeCapability(merge);
            VerifyValidationCapability(validate);

            PrepareForBackwardExport();
            DoExport(info, merge, validate);
        }
        #endregion

        #region With Streams
        public void Export(Stream stream)
        {
            Export(stream, false);
        }

        public void Export(Stream stream, bool merge)
        {
            Export(stream, merge, true);
        }

        /// <summary>
        /// Passes no cleanup callback, so on failure ExportWork only closes the caller's stream
        /// before rethrowing.
        /// </summary>
        public void Export(Stream stream, bool merge, bool validate)
        {
            ExportWork(stream,
                       merge,
                       validate,
                       invoker: null);
        }

        /// <summary>
        /// The base class refuses proxy export. Subclasses that support it must override this.
        /// </summary>
        public virtual void ProxyExport(Stream stream, bool merge, bool validate)
        {
            throw
            new NotSupportedException(
                string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                              "proxy export"));
        }
        #endregion

        #region Converses
        public void Copy(string cardPath)
        {
            Copy(cardPath, false);
        }

        /// <summary>
        /// VerifyCopyCapability requires CanCopy, a non-null existing destination directory, and an
        /// existing source file, in that order. Then PrepareForCopy and DoCopy run.
        /// </summary>
        public void Copy(string cardPath, bool overwrite)
        {
            VerifyCopyCapability(cardPath);
            PrepareForCopy();
            DoCopy(cardPath, overwrite);
        }

        /// <summary>
        /// Release runs only after DoDelete succeeds, so a failed delete leaves the imported flag
        /// as it was.
        /// </summary>
        public void Delete()
        {
            VerifyDeleteCapability();
            PrepareForDelete();
            DoDelete();
            Release();
        }

        /// <summary>
        /// The base DoValidation always returns true with an empty list. Real checks come from
        /// overrides.
        /// </summary>
        public bool Validate(out ICollection<string> errors)
        {
            VerifyValidationCapability(CanValidate);
            PrepareForValidation();
            return DoValidation(out errors);
        }
        #endregion
        #endregion

        /// <summary>
        /// The base version only clears the imported flag. Overrides that free loaded data should
        /// still call it, or ImportIfNeeded will treat the object as loaded.
        /// </summary>
        public virtual void Release()
        {
            Imported = false;
        }

        /// <summary>
        /// Replaces every field from the proxy. The stream creators are reset to ModelUtil's
        /// file-based creators, and licensed features come from LicensedFeatures.Raise, not from
        /// the proxy.
        /// </summary>
        public virtual void Initialize(
                            ModelsRemoter.ITargetStreamProxy proxy,
                            bool updateGlobalVersionFile)
        {
            m_canExport = proxy.CanExport;
            m_canImport = proxy.CanImport;
            m_canMerge = proxy.CanMerge;
            m_canValidate = proxy.CanValidate;
            m_cardPath = proxy.CardPath;
            m_exportCreator = ModelUtil.CreateExportStream;
            m_filePath = proxy.FilePath;
            m_farmFolderName = FileUtil.GetFolderName(FilePath);
            m_hostID = proxy.HostID;
            m_streamCreator = ModelUtil.CreateImportStream;
            m_imported = false;
            m_name = proxy.Name;
            m_licensedFeatures = global::RallaRia.EIC.ModelsImpl.LicensedFeatures.Raise();
        }

        internal static string GetVersionString(Version version)
        {
            return version != null ?
                        string.Format("{0}.{1}", version.Major, version.Minor) :
                        "";
        }
        #endregion

        #region Protected
        #region Virtual and Overridable
        /// <summary>
        /// isInternal is true only when the import comes from InternalImport, meaning MaintainState
        /// loaded the data for a single operation.
        /// </summary>
        protected virtual void DoImport(Stream stream,
                                        bool merge,
                                        bool validate,
                                        bool isInternal)
        { }

        protected virtual void DoExport(Stream stream,
                                        bool merge,
                                        bool validate)
        { }

        protected virtual void DoExport(BackwardCompatibilityInfo info,
                                        bool merge,
                                        bool validate)
        { }

        /// <summary>
        /// The destination is built by MapCardPathToFilePath, which also creates any missing
        /// folders. With overwrite false, File.Copy throws if the target file exists.
        /// </summary>
        protected virtual void DoCopy(string cardPath, bool overwrite)
        {
            System.IO.File.Copy(FilePath,
                                MapCardPathToFilePath(cardPath),
                                overwrite);
        }

        protected virtual void DoDelete()
        {
            FileUtil.DeleteIfExists(FilePath);
        }

        /// <summary>
        /// The list is always assigned, even in overrides that fail, so callers such as
        /// ThrowErrorIfNotValid can pass it on without a null check.
        /// </summary>
        protected virtual bool DoValidation(out ICollection<string> errors)
        {
            errors = new List<string>();
            return true;
        }

        /// <summary>
        /// Returns the file at FilePath whether or not it exists. AssociatedFiles filters out
        /// missing entries, and ApproximateSize counts them as zero.
        /// </summary>
        protected virtual FileInfo[] GetAssociatedFiles()
        {
            return new FileInfo[] { new FileInfo(FilePath) };
        }

        /// <summary>
        /// If an override returns a path other than FilePath, SafeImportStreamHandler deletes that
        /// file after the import.
        /// </summary>
        protected virtual string GetImportFilePath()
        {
            return FilePath;
        }

        protected virtual void PrepareForCopy()
        { }

        protected virtual void PrepareForDelete()
        { }

        protected virtual void PrepareForExport()
        { }

        protected virtual void PrepareForBackwardExport()
        { }

        protected virtual void PrepareForImport()
        { }

        protected virtual void PrepareForValidation()
        { }

        /// <summary>
        /// The base check only rejects a null info argument. Overrides add format-specific checks.
        /// </summary>
        protected virtual void VerifyBackwardExportCapability(BackwardCompatibilityInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
        }

        /// <summary>
        /// The checks run in order, so the first failing condition decides which exception is
        /// thrown.
        /// </summary>
        protected virtual void VerifyCopyCapability(string cardPath)
        {
            if (!CanCopy)
            {
                throw
                    new NotSupportedException(
                        string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                                      "copy"));
            }
            else if (cardPath == null)
            {
                throw
                    new ArgumentNullException(
                        nameof(cardPath));
            }
            else if (!Directory.Exists(cardPath))
            {
                throw new DirectoryNotFoundException(cardPath);
            }
            else if (!IsExported)
            {
                throw
                    new TargetStreamException(
                        string.Format(ModelsImpl.TargetStreamNotExportedErrorFmt,
                                      "copy"));
            }
        }

        protected virtual void VerifyDeleteCapability()
        {
            if (!CanDelete)
            {
                throw
                    new NotSupportedException(
                        string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                                      "delete"
                        ));
            }
        }

        protected virtual void VerifyExportCapability()
        {
            if (!CanExport)
            {
                throw new NotSupportedException(
                    string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                                  "export"));
            }
        }

        protected virtual void VerifyImportCapability()
        {
            if (!CanImport)
            {
                throw new NotSupportedException(
                    string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                                  "import"));
            }
        }

        /// <summary>
        /// Passes when merge is false, whatever CanMerge says. It throws only when a merge is
        /// requested but not allowed.
        /// </summary>
        protected virtual void VerifyMergeCapability(bool merge)
        {
            if (!CanMerge && merge)
            {
                throw new NotSupportedException(
                    string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                                  "merge"));
            }
        }

        protected virtual void VerifyValidationCapability(bool validate)
        {
            if (!CanValidate && validate)
            {
                throw new NotSupportedException(
                    string.Format(ModelsImpl.TargetStreamOperationNotSupportedErrorFmt,
                                  "validation"));
            }
        }
        #endregion

        #region Non Overridable
        /// <summary>
        /// Same assignments as the constructor, except the imported flag and licensed features are
        /// left unchanged.
        /// </summary>
        protected void SetTargetStreamProperties(Guid hostID,
                            string cardPath,
                            string filePath,
                            string name,
                            bool canImport,
                            bool canExport,
                            bool canValidate,
                            bool canMerge,
                            FileStreamCreator importCreator,
                            ExportFileStreamCreator exportCreator)
        {
            m_hostID = hostID;
            m_cardPath = cardPath;
            m_filePath = filePath;
            m_farmFolderName = FileUtil.GetFolderName(FilePath);
            m_name = name;
            m_canImport = canImport;
            m_canExport = canExport;
            m_canValidate = canValidate;
            m_canMerge = canMerge;
            m_streamCreator = importCreator;
            m_exportCreator = exportCreator;
        }

        /// <summary>
        /// Builds a name from AliasFormat and then trims one trailing separator. For example,
        /// "A","B","C","" gives "A/B/C/", which becomes "A/B/C". With field and task both empty,
        /// "A/B//" becomes "A/B/", because only one separator is removed.
        /// </summary>
        protected string GetCFFTName(string client,
                                            string farm,
                                            string field,
                                            string task)
        {
            string name = string.Format(AliasFormat, AliasSeparator, client, farm, field, task);
            name = name.Trim();
            if (name.EndsWith(AliasSeparator.ToString()))
            {
                name = name.Remove(name.Length - AliasSeparator.ToString().Length);
            }
            return name;
        }

        /// <summary>
        /// Records whether data was already loaded and imports if needed. After the work runs, even
        /// if it throws, Release is called only when this call did the loading.
        /// </summary>
        protected void MaintainState(TargetStreamMethodInvoker invoker)
        {
            bool originallyImported = IsImported;

            try
            {
                ImportIfNeeded();
                invoker();
            }
            finally
            {
                RestoreState(originallyImported);
            }
        }

        /// <summary>
        /// Imports from the file with no merge and no validation, and marks the import as internal
        /// for DoImport.
        /// </summary>
        protected void InternalImport()
        {
            ImportFromFile(false, false, true);
        }

        /// <summary>
        /// Runs the full Validate sequence. All collected messages are combined into one
        /// ValidationException.
        /// </summary>
        protected void ThrowErrorIfNotValid()
        {
            if (!Validate(out ICollection<string> errors))
            {
                throw
                new ValidationException(ModelUtil.GetAllErrors(errors));
            }
        }

        /// <summary>
        /// Opens the path from GetImportFilePath with ImportCreator and disposes the stream after
        /// the handler.
        /// </summary>
        protected void SafeImportStreamHandler(StreamHandler handler)
        {
            string filePath = GetImportFilePath();
            try
            {
                using (Stream stream = ImportCreator(filePath))
                {
                    handler(stream);
                }
            }
            finally
            {
                // The finally block deletes the file even when the handler throws, but only when
                // it is not the file at FilePath, so the real file is never removed here.
                if (!FileUtil.AreSamePaths(FilePath, filePath))
                {
                    FileUtil.SafeDeleteIfExists(filePath);
                }
            }
        }

        /// <summary>
        /// Copies the field values, and the error list by reference. The imported flag, licensed
        /// features, alias separator and alias format of toSet are left unchanged.
        /// </summary>
        protected static void Set(TargetStream toSet, TargetStream toCopy)
        {
            toSet.m_canExport = toCopy.m_canExport;
            toSet.m_canImport = toCopy.m_canImport;
            toSet.m_canMerge = toCopy.m_canMerge;
            toSet.m_hostID = toCopy.m_hostID;
            toSet.m_canValidate = toCopy.m_canValidate;
            toSet.m_cardPath = toCopy.m_cardPath;
            toSet.m_errors = toCopy.m_errors;
            toSet.m_exportCreator = toCopy.m_exportCreator;
            toSet.m_filePath = toCopy.m_filePath;
            toSet.m_farmFolderName = toCopy.m_farmFolderName;
            toSet.m_streamCreator = toCopy.m_streamCreator;
            toSet.m_name = toCopy.m_name;
        }

        /// <summary>
        /// For example, "data.xml" that exists gives "data". A missing file gives an empty string.
        /// </summary>
        protected static string GetName(string filePath)
        {
            return File.Exists(filePath) ?
                        Path.GetFileNameWithoutExtension(filePath) :
                        "";
        }

        protected static string GetFileName(string filePath)
        {
            return File.Exists(filePath) ?
                        new FileInfo(filePath).Name :
                        "";
        }

        /// <summary>
        /// Works on a temp copy so the source file is never changed. Any exception from the copy or
        /// the converter is caught, so the temp path is returned regardless, holding whatever was
        /// written before the failure.
        /// </summary>
        protected static string SafeConvert(string filePath, LegacyConverter converter)
        {
            string newPath = Path.GetTempFileName();

            try
            {
                System.IO.File.Copy(filePath, newPath, true);
                converter(newPath);
            }
            catch (Exception) { }

            return newPath;
        }
        #endregion
        #endregion

        #region Private
        /// <summary>
        /// The checks and validation run inside the try block. A failure there also closes the
        /// stream and runs the cleanup callback before the exception is rethrown.
        /// </summary>
        private void ExportWork(Stream stream,
                       bool merge,
                       bool validate,
                       TargetStreamMethodInvoker invoker)
        {
            bool success = false;
            long initialStreamPosition = 0;

            try
            {
                VerifyExportCapability();
                VerifyMergeCapability(merge);
                VerifyValidationCapability(validate);

                if (validate)
                {
                    ThrowErrorIfNotValid();
                }

                // Records the starting position before DoExport writes. It is passed on to
                // SeekErrantExportProducts.
                if (stream != null)
                {
                    initialStreamPosition = stream.Position;
                }

                PrepareForExport();
                DoExport(stream, merge, validate);

                success = true;
            }
            catch
            {
                // Closing here also affects caller-owned streams, so after a failed export the
                // caller cannot reuse the stream.
                if (stream != null)
                {
                    stream.Close();
                }

                if (invoker != null)
                {
                    invoker();
                }

                throw;
            }
            finally
            {
                // Trims only after a successful export to a FileStream. Other stream types keep
                // whatever length they had.
                if (IsFileStream(stream, success))
                {
                    SeekErrantExportProducts(stream, initialStreamPosition);
                }
            }
        }

        /// <summary>
        /// The stream opens and closes inside SafeImportStreamHandler, so any temporary import file
        /// is deleted after ImportWork finishes or throws.
        /// </summary>
        private void ImportFromFile(bool merge, bool validate, bool isInternal)
        {
            SafeImportStreamHandler(
                    stream =>
                    {
                        ImportWork(stream,
                                   merge,
                                   validate,
                                   isInternal);
                    });
        }

        /// <summary>
        /// All three must hold: the file exists and import is allowed, the subclass needs loaded
        /// data, and nothing is loaded yet.
        /// </summary>
        private void ImportIfNeeded()
        {
            if (CanImport && InternalImportNeeded && !IsImported)
            {
                InternalImport();
            }
        }

        /// <summary>
        /// The imported flag is set only after DoImport returns. If DoImport throws, the flag keeps
        /// its earlier value.
        /// </summary>
        private void ImportWork(Stream stream,
                                bool merge,
                                bool validate,
                                bool isInternal)
        {
            VerifyImportCapability();
            VerifyMergeCapability(merge);
            VerifyValidationCapability(validate);
            PrepareForImport();
            DoImport(stream, merge, validate, isInternal);
            IsImported = true;
        }

        /// <summary>
        /// Keeps the original order of the existing entries. For example, [exists, missing, exists]
        /// gives two entries.
        /// </summary>
        private static FileInfo[] CollapseValidFileInfos(FileInfo[] infos)
        {
            List<FileInfo> temp = new List<FileInfo>();

            for (int i = 0;
                     i < infos.Length;
                     i++)
            {
                if (infos[i].Exists)
                {
                   temp.Add(infos[i]);
                }
            }

            return temp.ToArray();
        }
        
        /// <summary>
        /// Keeps the file's subfolder position under CardPath and rebuilds it under the target card
        /// path. The part of FilePath's directory that extends past CardPath's length is appended.
        /// For example, a 7-character CardPath with a 13-character directory appends that
        /// directory's last 6 characters.
        /// </summary>
        private string MapCardPathToFilePath(string cardPath)
        {
            string temp = "";
            string farmPath = Path.GetDirectoryName(FilePath);
            
            // When the file sits directly in CardPath, or the directory is shorter, nothing is
            // appended and the file goes straight into the target folder.
            if (farmPath.Length > CardPath.Length)
            {
                temp = farmPath.Substring(CardPath.Length, farmPath.Length - CardPath.Length);
            }

            // Ensures a trailing separator so the remainder and FileName are not joined directly
            // onto the last folder name.
            if (!cardPath.EndsWith(Constants.DirectorySeparator))
            {
                cardPath += Constants.DirectorySeparator;
            }

            if (!string.IsNullOrEmpty(temp))
            {
                cardPath += temp;
                cardPath += Constants.DirectorySeparator;
            }

            // Creates the whole target folder chain before DoCopy's File.Copy, which would
            // otherwise fail on a missing folder.
            if (!Directory.Exists(cardPath))
            {
                Directory.CreateDirectory(cardPath);
            }
            
            return cardPath + FileName;
        }

        /// <summary>
        /// Releases only when data is loaded now but was not loaded at the start, so a caller's own
        /// earlier import stays loaded.
        /// </summary>
        private void RestoreState(bool wasImported)
        {
            if (IsImported && !wasImported)
            {
                Release();
            }
        }

        private static void SeekErrantExportProducts(Stream stream, long initialStreamPosition)
        {
            // The length is cut at the end of the written data, dropping older bytes past it. For
            // example, a stream that started at position 100 and ended at 350 is cut to 350 bytes.
            stream.SetLength(stream.Position);
        }

        /// <summary>
        /// Returns false on failure or a null stream, so SeekErrantExportProducts never runs on a
        /// stream that was closed in the catch block.
        /// </summary>
        private static bool IsFileStream(Stream stream, bool success)
        {
            if (success && null != stream)
            {
                return stream is FileStream;
            }
            return false;
        }

        /// <summary>
        /// Signature matches a ValidationEventHandler for XML schema validation. Each message is
        /// appended to the shared error list without clearing it first.
        /// </summary>
        protected void ValidationHandler(object sender, ValidationEventArgs e)
        {
            m_errors.Add(e.Message);
        }
        #endregion
        #endregion
    }
}
