/*
 * Defines an abstract base for a stream whose data lives in a file under a card path, with import,
 * export, copy, delete and validation built as template methods. Each public entry point runs its
 * Verify* checks, then a Prepare* hook, then a virtual Do* step that subclasses override. File
 * imports open the import path through the import creator delegate, pass the stream to DoImport
 * and set the Imported flag, which Release clears. Exports write a host file, may validate, call
 * DoExport, and cut a file stream's length to the written data; on failure they close the stream
 * and run a cleanup callback. MaintainState lets a read such as IsValid import the file for the
 * moment and release it afterward.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.Core;
using RallaRia.Core.Util;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>
    /// Subclasses supply CanCopy, CanDelete and InternalImportNeeded, and override the Do*,
    /// Prepare* and Verify* hooks; the public overloads fix the order those hooks run in.
    /// </summary>
    public abstract class TargetStream : IExtendedTargetStream
    {
        #region Delegates

        /// <summary>
        /// Parameterless callback, used for the work passed to MaintainState and for the cleanup
        /// SafeExport runs when an export fails.
        /// </summary>
        protected delegate void MethodInvoker();

        #endregion

        #region Fields

        /// <summary>
        /// These names are used by the Category attributes below; the leading tab characters are
        /// part of each string, one, two and three tabs in turn.
        /// </summary>
        protected const string GeneralCategory = @"	General Info";
        protected const string PathCategory = @"		File Path Info";
        protected const string VersionCategory = @"			Version Info";
        /// <summary>
        /// Inserted as argument {0} of _cfftFmt by GetCfftName; AliasSeparator reads and replaces
        /// it.
        /// </summary>
        private char _cfftSeparator = '/';
        /// <summary>
        /// Argument {0} is the separator and {1} to {4} are client, farm, field and task, so the
        /// defaults give "C/F/Fi/T" for those four values.
        /// </summary>
        private string _cfftFmt = "{1}{0}{2}{0}{3}{0}{4}";
        /// <summary>
        /// Derived from FilePath through FileUtil.GetFolderName; the constructor, Initialize and
        /// SetTargetStreamProperties recompute it whenever they set FilePath.
        /// </summary>
        private string _folderName;
        /// <summary>
        /// Configured import permission only; the public CanImport also requires the file at
        /// FilePath to exist.
        /// </summary>
        private bool _canImport;
        private ILicensedFeatures _features;
        /// <summary>
        /// Filled by ValidationHandler; Set assigns this same list instance to another stream, so
        /// both then add to one list.
        /// </summary>
        private List<string> _errors = new List<string>();
        /// <summary>
        /// MD5 gives a 16-byte hash, which is exactly the length the Guid constructor in ID needs.
        /// </summary>
        private readonly HashAlgorithm _hashGenerator = new MD5CryptoServiceProvider();
        /// <summary>
        /// Both creators are swapped for the ModelUtil defaults by Initialize, and copied as they
        /// are by Set.
        /// </summary>
        private FileStreamCreator _importCreator;
        private ExportFileStreamCreator _exportCreator;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores every argument as given, derives the folder name from filePath and starts with
        /// IsImported false; the file itself is not touched.
        /// </summary>
        protected TargetStream(Guid hostId, string cardPath, string filePath, string name, bool canImport, bool canExport,
            bool canValidate, bool canMerge, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator,
             ILicensedFeatures features, DisplayInfo currentDisplayInfo)
        {
            HostID = hostId;
            CardPath = cardPath;
            FilePath = filePath;
            _folderName = FileUtil.GetFolderName(filePath);
            Name = name;
            IsImported = false;
            _canImport = canImport;
            CanExport = canExport;
            CanValidate = canValidate;
            CanMerge = canMerge;
            _importCreator = importCreator;
            _exportCreator = exportCreator;
            _features = features;
            CurrentDisplayInfo = currentDisplayInfo;
        }

        #endregion

        #region Properties
        [XmlIgnore]
        [Browsable(false)]
        public Version AssemblyVersion
        {
            get
            {
                // AssemblyName is set once in the static constructor; the check keeps this getter
                // from throwing if it is null.
                if (AssemblyName == null)
                {
                    return null;
                }
                return AssemblyName.Version;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Guid HostID
        {
            get; private set;
        }

        [XmlIgnore]
        [Category(GeneralCategory)]
        public Guid ID
        {
            get
            {
                // Returns Guid.Empty when the file is missing; otherwise the whole file is hashed
                // on each call, so equal file contents give equal IDs and any content change gives
                // a new ID.
                if(!IsExported)
                {
                    return Guid.Empty;
                }
                return new Guid(UniqueHash);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [Category(GeneralCategory)]
        public ILicensedFeatures LicensedFeatures
        {
            get
            {
                return _features;
            }
        }

        [XmlIgnore]
        [Category(GeneralCategory)]
        public DisplayInfo CurrentDisplayInfo { get; protected set; }

        [XmlIgnore]
        [Category(PathCategory)]
        public string CardPath { get; private set; }

        [XmlIgnore]
        [Category(PathCategory)]
        public string FilePath { get; private set; }

        [XmlIgnore]
        [Browsable(false)]
        public string FileName
        {
            get
            {
                // Goes through GetFileName, so this is an empty string while the file does not
                // exist.
                return GetFileName(FilePath);
            }
        }

        [XmlIgnore]
        [Category(GeneralCategory)]
        public string Name { get; private set; }

        [XmlIgnore]
        [Category(GeneralCategory)]
        public virtual string Alias
        {
            // Defaults to Name; a subclass can override it, for example with a value built by
            // GetCfftName.
            get { return Name; }
        }

        [XmlIgnore]
        [Category(GeneralCategory)]
        public virtual DateTime CreatedDateTime
        {
            get
            {
                // The value is the file's last write time; reading it before the file exists
                // throws TargetStreamException.
                if(!IsExported)
                {
                    throw new TargetStreamException(string.Format(Strings.TargetStreamNotExportedErrorFmt, "get date/time")); 
                }
                return new FileInfo(FilePath).LastWriteTime;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public char AliasSeparator
        {
            get
            {
                return _cfftSeparator;
            }
            set
            {
                _cfftSeparator = value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string AliasFormat
        {
            get
            {
                return _cfftFmt;
            }
            set
            {
                _cfftFmt = value;
            }
        }

        [XmlIgnore]
        [Category(GeneralCategory)]
        public virtual bool CanImport
        {
            // Because file existence is part of this check, VerifyImportCapability rejects imports
            // until the file is exported; ProxyImport does not call that check.
            get { return (_canImport && FileSystem.Current.FileExists(FilePath)); }
        }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public bool CanExport { get; private set; }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public bool CanValidate { get; private set; }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public bool CanMerge { get; private set; }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public abstract bool CanCopy { get; }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public abstract bool CanDelete { get; }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public bool IsImported { get; private set; }
        [XmlIgnore]
        [Category(GeneralCategory)]
        public bool IsExported
        {
            get
            {
                // Checked against the file system on every read rather than stored, so it changes
                // as soon as the file is written or deleted.
                return FileSystem.Current.FileExists(FilePath);
            }
        }
        [XmlIgnore]
        [Browsable(false)]
        public virtual bool IsValid
        {
            get
            {
                // Throws NotSupportedException when CanValidate is false; MaintainState imports
                // the data first if needed and releases it again if it was not already loaded.
                VerifyValidationCapability(true);
                bool isValid = false;
                MaintainState(delegate { isValid = ModelUtil.IsValid(this); });
                return isValid;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public FileInfo[] AssociatedFiles
        {
            get
            {
                // Keeps only those entries from GetAssociatedFiles that exist on disk right now.
                return GetActualFiles(GetAssociatedFiles());
            }
        }
        /// <summary>
        /// This sums the listed files; a missing file counts zero.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual long ApproximateSize
        {
            get
            {
                // Uses GetAssociatedFiles, so any extra files a subclass lists there count toward
                // the size.
                long size = 0;
                FileInfo[] assocFiles = GetAssociatedFiles();
                foreach (FileInfo assocFile in assocFiles)
                {
                    size += assocFile.Exists ? assocFile.Length : 0L;
                }

                return size;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public byte[] UniqueHash
        {
            get
            {
                // Throws NotSupportedException with no message when the file is missing; the using
                // block disposes the import stream once the hash is computed.
                Stream stream;
                if(IsExported)
                {
                    stream = ModelUtil.CreateImportStream(FilePath);
                }
                else
                {
                    throw new NotSupportedException();
                }
                byte[] hash;
                using (stream)
                {
                    hash = _hashGenerator.ComputeHash(stream);
                }

                return hash;
            }
        }

        #region Internal Properties

        /// <summary>
        /// Read by DoInternalImportIfNeeded to decide whether MaintainState must load the data
        /// before running its callback.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        protected abstract bool InternalImportNeeded { get; }

        [XmlIgnore]
        [Browsable(false)]
        protected FileStreamCreator ImportCreator
        {
            get { return _importCreator; }
        }

        [XmlIgnore]
        [Browsable(false)]
        protected ExportFileStreamCreator ExportCreator
        {
            get { return _exportCreator; }
        }

        /// <summary>
        /// The setter replaces the list; ValidationHandler adds to the field, so messages go to
        /// whichever list was assigned last.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        protected List<string> Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

        /// <summary>
        /// IsImported has a private setter, so this protected wrapper is how subclasses and the
        /// import paths change the flag.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        protected bool Imported
        {
            get { return IsImported; }
            set { IsImported = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        protected string FolderName
        {
            get { return _folderName; }
            set { _folderName = value; }
        }

        #endregion

        #region Static Read-Only Properties

        /// <summary>
        /// Shared by every instance and filled once by the static constructor.
        /// </summary>
        protected static readonly AssemblyName AssemblyName;

        #endregion

        #region Static Constructors

        static TargetStream()
        {
            // GetExecutingAssembly here returns the assembly holding TargetStream, not that of a
            // subclass in another assembly.
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName = assembly.GetName();
        }

        #endregion

        #endregion

        #region Methods

        #region Public Methods

        #region IImport

        /// <summary>
        /// Chain: Import() to Import(false) to Import(false, false) to SafeImport, which opens the
        /// file; merge and validate both default to false.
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
            // isInternal false marks a caller-requested import; SafeImportStreamHandler opens the
            // file from GetImportFilePath and closes it afterward.
            SafeImport(merge, validate, false);
        }
        /// <summary>
        /// Stream overloads skip opening a file; the caller owns the stream and it reaches the
        /// private Import with merge and validate false unless given.
        /// </summary>
        public void Import(Stream stream)
        {
            Import(stream, false, false);
        }

        public void Import(Stream stream, bool merge)
        {
            Import(stream, merge, false);
        }

        public void Import(Stream stream, bool merge, bool validate)
        {
            Import(stream, merge, validate, false);
        }

        /// <summary>
        /// Same steps as the private Import except VerifyImportCapability, so it runs even when
        /// CanImport is false or the file is missing.
        /// </summary>
        public void ProxyImport(Stream stream, bool merge, bool validate)
        {
            VerifyMergeCapability(merge);
            VerifyValidationCapability(validate);
            PrepareForImport();
            DoImport(stream, merge, validate, false);
            Imported = true;
        }
        #endregion

        #region IExport

        /// <summary>
        /// Export defaults differ from import: merge is false but validate is true.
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
        /// ExportCreator opens FilePath and reports through out parameters the directory and file
        /// it created; if SafeExport fails, the callback deletes both, and the using block then
        /// disposes the stream.
        /// </summary>
        public virtual void Export(bool merge, bool validate)
        {
            string createdDir;
            string createdFile;
            using (FileStream fs = ExportCreator.Invoke(FilePath, out createdDir, out createdFile))
            {
                SafeExport(fs, merge, validate, delegate
                                                    {
                                                        FileUtil.DeleteIfExists(createdFile);
                                                        DirUtil.DeleteIfExists(createdDir);
                                                    }
                    , CurrentDisplayInfo);
            }
        }

        /// <summary>
        /// Display overloads also default to merge false and validate true.
        /// </summary>
        public void Export(DisplayInfo displayInfo)
        {
            Export(displayInfo, false);
        }

        public void Export(DisplayInfo displayInfo, bool merge)
        {
            Export(displayInfo, merge, true);
        }

        /// <summary>
        /// Backward export checks only for a null display, merge and validation; it neither checks
        /// CanExport, writes the host file nor truncates, and the DoExport overload used receives
        /// HostID.
        /// </summary>
        public void Export(DisplayInfo displayInfo, bool merge, bool validate)
        {
            VerifyBackwardExportCapability(displayInfo);
            VerifyMergeCapability(merge);
            VerifyValidationCapability(validate);
            PrepareForBackwardExport(displayInfo);
            DoExport(displayInfo, merge, validate, HostID);
        }

        /// <summary>
        /// Drops the reason text and returns only the yes or no answer.
        /// </summary>
        public bool SupportsExport(DisplayInfo displayInfo)
        {
            string reason;
            return SupportsExport(displayInfo, out reason);
        }
        public abstract bool SupportsExport(DisplayInfo displayInfo, out string reasonNotSupported);

        public void Export(Stream stream)
        {
            Export(stream, false);
        }

        public void Export(Stream stream, bool merge)
        {
            Export(stream, merge, true);
        }

        public void Export(Stream stream, bool merge, bool validate)
        {
            // Targets the stream's own CurrentDisplayInfo.
            Export(stream, merge, validate, CurrentDisplayInfo);
        }

        public void Export(Stream stream, bool merge, bool validate, DisplayInfo displayInfo)
        {
            // Passes no cleanup callback because the caller supplied the stream; on failure
            // SafeExport still closes it.
            SafeExport(stream, merge, validate, null, displayInfo);
        }

        public virtual void ProxyExport(Stream stream, bool merge, bool validate)
        {
            // Throws unless a subclass overrides it.
            throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "proxy export"));
        }

        #endregion

        #region IDelete

        public void Copy(string cardPath)
        {
            Copy(cardPath, false);
        }

        /// <summary>
        /// Checks run before PrepareForCopy, so a failed check leaves the hook uncalled; overwrite
        /// defaults to false.
        /// </summary>
        public void Copy(string cardPath, bool overwrite)
        {
            VerifyCopyCapability(cardPath);
            PrepareForCopy();
            DoCopy(cardPath, overwrite);
        }

        /// <summary>
        /// Release runs after the file is deleted, so the stream no longer reports its data as
        /// imported.
        /// </summary>
        public void Delete()
        {
            VerifyDeleteCapability();
            PrepareForDelete();
            DoDelete();
            Release();
        }

        #endregion

        #region IValidate

        public bool Validate(out ICollection<string> errors)
        {
            // The base DoValidation returns true with an empty error list; subclasses provide the
            // real checks.
            VerifyValidationCapability(CanValidate);
            PrepareForValidation();
            return DoValidation(out errors);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Dispose only calls Release, which in this base class clears the Imported flag.
        /// </summary>
        public void Dispose()
        {
            Release();
        }

        #endregion

        #region ITargetStream

        /// <summary>
        /// Subclasses override this to drop loaded data; MaintainState and Delete both call it.
        /// </summary>
        public virtual void Release()
        {
            Imported = false;
        }

        #endregion ITargetStream

        #region IExtendedTargetStream

        /// <summary>
        /// Copies capabilities, paths and name from another stream, but sets the creators to the
        /// ModelUtil defaults; HostID and CurrentDisplayInfo are not copied, and _canImport takes
        /// the other stream's CanImport, which may include a file-exists check.
        /// </summary>
        public virtual void Initialize(IExtendedTargetStream stream)
        {
            CanExport = stream.CanExport;
            _canImport = stream.CanImport;
            CanMerge = stream.CanMerge;
            CanValidate = stream.CanValidate; 
            CardPath = stream.CardPath;
            FilePath = stream.FilePath;
            _exportCreator = ModelUtil.CreateExportStream;
            _folderName = FileUtil.GetFolderName(FilePath);
            _importCreator = ModelUtil.CreateImportStream;
            IsImported = false;
            Name = stream.Name;
            _features = stream.LicensedFeatures; 
        }

        /// <summary>
        /// The base implementation does nothing.
        /// </summary>
        public virtual void SetSpatialReferences(IExtendedTargetStream stream)
        {
            
        }

        #endregion IExtendedTargetStream

        #endregion

        #region Protected Methods

        /// <summary>
        /// isInternal is true only when the call comes from InternalImport through MaintainState.
        /// </summary>
        protected virtual void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
        {
        }

        protected virtual void DoExport(Stream stream, bool merge, bool validate)
        {
        }

        protected virtual void DoExport(DisplayInfo display, bool merge, bool validate, Guid hostId)
        {
        }

        /// <summary>
        /// Copies only the main file; GetDestinationFilePath keeps its subfolder below the card
        /// path and creates the folder.
        /// </summary>
        protected virtual void DoCopy(string cardPath, bool overwrite)
        {
            FileSystem.Current.CopyFile(FilePath, GetDestinationFilePath(cardPath), overwrite);
        }

        protected virtual void DoDelete()
        {
            // Removes only the main file, even if GetAssociatedFiles lists more.
            FileUtil.DeleteIfExists(FilePath);
        }

        protected virtual bool DoValidation(out ICollection<string> errors)
        {
            errors = new List<string>();
            return true;
        }

        protected virtual FileInfo[] GetAssociatedFiles()
        {
            // May list a file that does not exist; AssociatedFiles and ApproximateSize deal with
            // that case.
            return new FileInfo[] {new FileInfo(FilePath)};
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
        {
        }

        protected virtual void PrepareForDelete()
        {
        }

        protected virtual void PrepareForExport(DisplayInfo displayInfo)
        {
        }

        protected virtual void PrepareForBackwardExport(DisplayInfo displayInfo)
        {
        }

        protected virtual void PrepareForImport()
        {
        }

        protected virtual void PrepareForValidation()
        {
        }

        protected virtual void VerifyBackwardExportCapability(DisplayInfo displayInfo)
        {
            if (displayInfo == null)
            {
                throw new ArgumentNullException("displayInfo");
            }
        }

        /// <summary>
        /// Checks run in order: capability, null path, destination directory exists, source file
        /// exported; the first one that fails throws.
        /// </summary>
        protected virtual void VerifyCopyCapability(string cardPath)
        {
            if (!CanCopy)
            {
                throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "copy"));
            }
            if (cardPath == null)
            {
                throw new ArgumentNullException("cardPath");
            }
            if (!FileSystem.Current.DirectoryExists(cardPath))
            {
                throw new DirectoryNotFoundException(cardPath);
            }
            if(!IsExported)
            {
                throw new TargetStreamException(string.Format(Strings.TargetStreamNotExportedErrorFmt, "copy"));
            }
        }

        protected virtual void VerifyDeleteCapability()
        {
            if (!CanDelete)
            {
                throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt,
                                                              "delete"));
            }
        }

        protected virtual void VerifyExportCapability()
        {
            if (!CanExport)
            {
                throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "export"));
            }
        }

        protected virtual void VerifyImportCapability()
        {
            if (!CanImport)
            {
                throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "import"));
            }
        }

        /// <summary>
        /// Throws only when merge is requested and CanMerge is false; merge false always passes.
        /// </summary>
        protected virtual void VerifyMergeCapability(bool merge)
        {

            if (!CanMerge)
            {
                if (merge)
                {
                    throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "merge"));
                }
            }
        }

        protected virtual void VerifyValidationCapability(bool validate)
        {
            if (!CanValidate)
            {
                if (validate)
                {
                    throw new NotSupportedException(string.Format(Strings.TargetStreamOperationNotSupportedErrorFmt, "validation"));
                }
            }
        }

        /// <summary>
        /// Like the constructor but leaves IsImported and the licensed features unchanged, and also
        /// sets CurrentDisplayInfo.
        /// </summary>
        protected void SetTargetStreamProperties(Guid hostId, string cardPath, DisplayInfo displayInfo, string filePath, string name, bool canImport, bool canExport,
            bool canValidate, bool canMerge, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator)
        {
            HostID = hostId;
            CardPath = cardPath;
            CurrentDisplayInfo = displayInfo;
            FilePath = filePath;
            _folderName = FileUtil.GetFolderName(filePath);
            Name = name;
            _canImport = canImport;
            CanExport = canExport;
            CanValidate = canValidate;
            CanMerge = canMerge;
            _importCreator = importCreator;
            _exportCreator = exportCreator;
        }

        protected string GetCfftName(string client, string farm, string field, string task)
        {
            // Example: client "C", farm "F", empty field and task give "C/F//"; Trim removes only
            // whitespace, and the check below removes one trailing separator, giving "C/F/".
            string result = string.Format(_cfftFmt, _cfftSeparator, client, farm, field, task);
            result = result.Trim();

            if(result.EndsWith(_cfftSeparator.ToString()))
            {
                result = result.Remove(result.Length - _cfftSeparator.ToString().Length);
            }

            return result;
        }

        protected void MaintainState(MethodInvoker invoker)
        {
            // Records whether the data was already loaded so the finally block releases only what
            // this call imported; an already loaded stream stays loaded.
            bool wasInMemory = IsImported;
            try
            {
                DoInternalImportIfNeeded();
                invoker();
            }
            finally
            {
                ReturnToOriginalState(wasInMemory);
            }
        }

        /// <summary>
        /// The base treats every message as a real error; overrides return true to drop known
        /// harmless messages.
        /// </summary>
        protected virtual bool IsSafeError(string error)
        {
            return false;
        }

        protected void InternalImport()
        {
            // Internal imports never merge or validate.
            SafeImport(false, false, true);
        }

        protected static void ThrowErrorIfNotValid(TargetStream stream)
        {
            ICollection<string> errors;
            // A null stream passes without error; otherwise the collected errors are joined by
            // ModelUtil.FormError into the exception message.
            if (stream != null && !stream.Validate(out errors))
            {
                throw new ValidationException(ModelUtil.FormError(errors));
            }
        }

        protected void SafeImportStreamHandler(StreamHandler handler)
        {
            string path = GetImportFilePath();
            try
            {
                // The using block closes the file before the finally block tries to delete a
                // temporary import file.
                using (FileStream stream = ImportCreator(path))
                {
                    handler.Invoke(stream);
                }
            }
            finally
            {
                // The finally runs even if the handler throws, so a separate import file is
                // removed on both success and failure, while FilePath itself is kept.
                if (!FileUtil.AreSamePaths(FilePath, path))
                {
                    FileUtil.SafeDeleteIfExists(path);
                }
            }
        }

        /// <summary>
        /// Its signature matches ValidationEventHandler from System.Xml.Schema, so it can collect
        /// schema validation messages into _errors.
        /// </summary>
        protected void ValidationHandler(object sender, ValidationEventArgs e)
        {
            if (!IsSafeError(e.Message))
            {
                _errors.Add(e.Message);
            }
        }

        /// <summary>
        /// Copies capabilities, paths, creators and name; IsImported, features and
        /// CurrentDisplayInfo are left as they are, and _errors becomes a shared list.
        /// </summary>
        protected static void Set(TargetStream toSet, TargetStream toCopy)
        {
            toSet.CanExport = toCopy.CanExport;
            toSet._canImport = toCopy._canImport;
            toSet.CanMerge = toCopy.CanMerge;
            toSet.HostID = toCopy.HostID;
            toSet.CanValidate = toCopy.CanValidate;
            toSet.CardPath = toCopy.CardPath;
            toSet._errors = toCopy._errors;
            toSet._exportCreator = toCopy._exportCreator;
            toSet.FilePath = toCopy.FilePath;
            toSet._folderName = toCopy._folderName;
            toSet._importCreator = toCopy._importCreator;
            toSet.Name = toCopy.Name;
        }

        #endregion

        #region Internal Methods

        internal static string FormVersionString(Version version)
        {
            return version != null ? string.Format("{0}.{1}", version.Major, version.Minor) : "";
        }

        #endregion

        #region Private Methods

        private void SafeExport(Stream stream, bool merge, bool validate, MethodInvoker cleanupCallback, DisplayInfo displayInfo )
        {
            // exported becomes true only after DoExport returns, so the finally block truncates
            // only after a successful export.
            bool exported = false;
            long startPos = 0;
            try
            {
                VerifyExportCapability();
                VerifyMergeCapability(merge);
                VerifyValidationCapability(validate);

                // The host file is written before PrepareForExport and validation, so it stays in
                // place even if validation then fails.
                new HostFile(CardPath, HostID).Write();

                PrepareForExport(displayInfo);

                if (validate)
                {
                    ThrowErrorIfNotValid(this);
                }

                // A null stream is allowed here; the start position is read before DoExport writes
                // anything.
                startPos = stream != null ? stream.Position : 0;
                DoExport(stream, merge, validate);
                exported = true;
            }
            catch
            {
                // Closing here means the finally block never sees an open stream on the failure
                // path, and exported is still false.
                if (stream != null)
                {
                    stream.Close();
                }

                if (cleanupCallback != null)
                {
                    cleanupCallback();
                }

                throw;
            }
            finally
            {
                
                // Runs only when DoExport succeeded and the target is a FileStream.
                if (ShouldTruncate(stream, exported))
                {
                    Truncate(stream, startPos);
                }
            }
        }

        private void SafeImport(bool merge, bool validate, bool isInternal)
        {
            // The lambda captures merge, validate and isInternal, and the import runs while the
            // file stream is open.
            SafeImportStreamHandler(delegate(Stream stream) { Import(stream, merge, validate, isInternal); });
        }

        private void DoInternalImportIfNeeded()
        {
            // All three must hold: import is allowed and the file exists, the subclass needs its
            // data loaded, and it is not already loaded.
            if (CanImport && InternalImportNeeded && (!Imported))
            {
                InternalImport();
            }
        }

        /// <summary>
        /// Imported is set only if DoImport returns; an exception leaves the flag unchanged.
        /// </summary>
        private void Import(Stream stream, bool merge, bool validate, bool isInternal)
        {
            VerifyImportCapability();
            VerifyMergeCapability(merge);
            VerifyValidationCapability(validate);
            PrepareForImport();
            DoImport(stream, merge, validate, isInternal);
            Imported = true;
        }

        /// <summary>
        /// Returns an empty array when none of the files exist.
        /// </summary>
        private static FileInfo[] GetActualFiles(IList<FileInfo> infos)
        {
            List<FileInfo> realFilesList = new List<FileInfo>();
            for (int i = 0; i < infos.Count; ++i)
            {
                if (infos[i].Exists)
                {
                    realFilesList.Add(infos[i]);
                }
            }
            return realFilesList.ToArray();
        }

        private string GetDestinationFilePath(string newCardPath)
        {
            // Example: CardPath "D:\Card\", FilePath "D:\Card\Data\Sub\a.xml", new path "E:\New"
            // gives folder "D:\Card\Data\Sub", distance "Data\Sub" and result
            // "E:\New\Data\Sub\a.xml".
            string folderName = Path.GetDirectoryName(FilePath);
            string oldCardPath = CardPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string destFolderName = newCardPath;
            // The card-path prefix is removed by its length, not compared as text; a file directly
            // in the card folder goes straight into newCardPath.
            if (folderName.Length > oldCardPath.Length)
            {
                string distance = folderName.Substring(oldCardPath.Length, folderName.Length - oldCardPath.Length);
                distance = distance.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                destFolderName = Path.Combine(newCardPath, distance);
            }

            if (!FileSystem.Current.DirectoryExists(destFolderName))
            {
                FileSystem.Current.CreateDirectory(destFolderName);
            }

            // FileName is empty unless the source exists, which VerifyCopyCapability has already
            // required.
            return Path.Combine(destFolderName, FileName);
        }

        private void ReturnToOriginalState(bool wasInMemory)
        {
            // Releases only if the data is loaded now and was not before MaintainState started.
            if (Imported && !wasInMemory)
            {
                Release();
            }
        }

        protected static string GetName(string filePath)
        {
            // Returns an empty string for a missing file rather than the name taken from the path.
            if (!FileSystem.Current.FileExists(filePath))
            {
                return "";
            }

            return Path.GetFileNameWithoutExtension(filePath);
        }
        
        protected static string GetFileName(string filePath)
        {
            if (!FileSystem.Current.FileExists(filePath))
            {
                return "";
            }

            FileInfo info = new FileInfo(filePath);
            return info.Name;
        }

        #region Private Static Methods

        private static void Truncate(Stream stream, long start)
        {
            // Sets the length to the end of this export, so content before startPos is kept and
            // any older bytes past the written data are dropped. Example: startPos 100, Position
            // 350 gives length 350.
            stream.SetLength(stream.Position);
        }

        /// <summary>
        /// Only FileStream targets are truncated; other stream types keep their length.
        /// </summary>
        private static bool ShouldTruncate(Stream stream, bool exported)
        {
            return exported && stream != null && stream is FileStream;
        }

        protected static string SafeConvert(string filePath, FileHandler converter)
        {
            // Path.GetTempFileName creates an empty file, and the converter then works on a copy,
            // so filePath is left unchanged.
            string tempFile = Path.GetTempFileName();
            try
            {
                FileSystem.Current.CopyFile(filePath, tempFile, true);
                converter(tempFile);
            }
            catch (Exception)
            {
            }
            return tempFile;
        }

        #endregion

        #endregion
        #endregion
    }
}
