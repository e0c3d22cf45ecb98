using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.Core;
using RallaRia.Core.Util;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD
{
    /// <summary>
    /// Base of the RCD card files that are read and written with an XmlSerializer and checked
    /// against the RCD schemas. A derived class is also the serialized root element: an import
    /// deserializes a second instance of it and copies its data across (SetData); an export
    /// first moves the model into the serialized fields (SetModelData) and drops what the
    /// licence does not allow (Cleanup).
    /// </summary>
    public abstract class RcdStream<T> : TargetStream, IRcdStream, IEntityProcessor
        where T : RcdStream<T>, new()
    {
        protected delegate bool XpathUtilValidator(XpathUtil util);

        protected delegate RcdXpathUtil XpathUtilCreator(Stream stream);

        protected static readonly Encoding DefaultEncoding = new UTF8Encoding(false);

        private TargetStreamType _type;
        private Encoding _encoding = DefaultEncoding;

        /// <summary>
        /// For the serializer only: the instance it builds gets its stream properties from the
        /// importing stream.
        /// </summary>
        protected RcdStream()
            : base(Guid.Empty, string.Empty, string.Empty, string.Empty, false, false, false, false, null, null, null, null)
        {
        }

        /// <summary>
        /// A card file that every display reads alike (the catalogs, logs and loads): a backward
        /// export names its display.
        /// </summary>
        protected RcdStream(TargetStreamType type, Guid hostID, string cardPath, string filePath, bool canImport,
            bool canExport, bool canMerge, Encoding encoding, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator, ILicensedFeatures features)
            : this(type, hostID, cardPath, filePath, canImport, canExport, canMerge, encoding, importCreator,
                exportCreator, features, null)
        {
        }

        protected RcdStream(TargetStreamType type, Guid hostID, string cardPath, string filePath, bool canImport,
            bool canExport, bool canMerge, Encoding encoding, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator, ILicensedFeatures features, DisplayInfo displayInfo)
            : base(hostID, cardPath, filePath, GetName(filePath), canImport, canExport, true, canMerge,
                importCreator, exportCreator, features, displayInfo)
        {
            _type = type;
            _encoding = encoding;
        }

        #region Properties

        [XmlIgnore]
        [Category(GeneralCategory)]
        public TargetStreamType Type
        {
            get { return _type; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Encoding Encoding
        {
            get { return _encoding; }
        }

        [XmlIgnore]
        [Category(VersionCategory)]
        public abstract IFileSchemaVersion FileSchemaVersion { get; }

        [XmlIgnore]
        [Category(VersionCategory)]
        public abstract ISourceAppVersionInfo SourceAppVersion { get; }

        [XmlIgnore]
        [Browsable(false)]
        public override bool CanCopy
        {
            get { return true; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public override bool CanDelete
        {
            get { return true; }
        }

        /// <summary>
        /// The version of this library, written into every file as its source application.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        protected SourceAppVersionInfoType InstalledSourceAppVersion
        {
            get
            {
                Version version = AssemblyVersion ?? new Version(0, 0, 0, 0);
                return new SourceAppVersionInfoType(version.Major, version.Minor, Math.Max(version.Build, 0),
                    Math.Max(version.Revision, 0), AssemblyName.Name, Guid.Empty, HostID, Guid.Empty);
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        protected override bool InternalImportNeeded
        {
            get { return true; }
        }

        protected abstract XmlSerializer Serializer { get; }

        protected abstract XmlSerializerNamespaces Namespaces { get; }

        protected abstract XmlSchemaSet Schemas { get; }

        #endregion

        #region Abstract members of the derived files

        public abstract void SetReferences();

        public abstract bool ValidateReferences(ICollection<string> errors);

        /// <summary>Copies the data of a deserialized file into this stream.</summary>
        protected abstract void SetData(T file, bool isInternal);

        /// <summary>Gives a deserialized file this stream's path, creators and type.</summary>
        protected abstract void SetTargetStreamProperties(T obj);

        /// <summary>Moves the model (interfaces) into the serialized fields.</summary>
        protected abstract void SetModelData();

        /// <summary>Merges two files of this kind; a stream that can merge overrides it.</summary>
        protected virtual MemoryStream DoMerge(Stream first, Stream second)
        {
            throw new NotSupportedException();
        }

        /// <summary>Whether the field of this stream is the given one (ISearchableByFieldEntity).</summary>
        protected static bool IsField(IEntity<Guid> field, Guid fieldID)
        {
            return field != null && field.ID == fieldID;
        }

        /// <summary>Drops from the serialized fields what the licence does not allow to write.</summary>
        protected virtual void Cleanup()
        {
        }

        #endregion

        #region TargetStream

        public override bool SupportsExport(DisplayInfo displayInfo, out string reasonNotSupported)
        {
            reasonNotSupported = string.Empty;
            return displayInfo != null;
        }

        /// <summary>
        /// A file the export has just created holds nothing to read back: the data to check and
        /// write is the model in memory.
        /// </summary>
        protected override void PrepareForExport(DisplayInfo displayInfo)
        {
            base.PrepareForExport(displayInfo);
            if (!Imported && File.Exists(FilePath) && new FileInfo(FilePath).Length == 0)
            {
                Imported = true;
            }
        }

        protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
        {
            Stream source = stream;
            if (validate)
            {
                source = new MemoryStream();
                stream.CopyTo(source);
                source.Position = 0;
                // A root element this stream does not read passes the schemas unvalidated.
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(source,
                    new System.Xml.XmlReaderSettings { CloseInput = false }))
                {
                    if (!Serializer.CanDeserialize(reader))
                    {
                        throw new ValidationException(string.Format(ModelsImpl.ParseErrorFmt, FilePath));
                    }
                }
                source.Position = 0;
                ICollection<string> errors = ValidateSchema(source);
                if (errors.Count > 0)
                {
                    throw new ValidationException(ModelUtil.FormError(errors));
                }
                source.Position = 0;
            }

            T file = (T)ModelUtil.Deserialize(Serializer, source);
            SetTargetStreamProperties(file);
            SetData(file, isInternal);
            SetReferences();
        }

        protected override void DoExport(Stream stream, bool merge, bool validate)
        {
            SetModelData();
            Cleanup();

            if (stream != null)
            {
                ModelUtil.Serialize(Serializer, stream, Encoding, this, Namespaces);
            }
        }

        /// <summary>
        /// A backward export writes the file of this stream as the given display reads it.
        /// </summary>
        protected override void DoExport(DisplayInfo display, bool merge, bool validate, Guid hostId)
        {
            DisplayInfo current = CurrentDisplayInfo;
            try
            {
                CurrentDisplayInfo = display;
                if (validate)
                {
                    ThrowErrorIfNotValid(this);
                }

                string createdDir;
                string createdFile;
                using (FileStream fs = ExportCreator(FilePath, out createdDir, out createdFile))
                {
                    DoExport(fs, merge, validate);
                    fs.SetLength(fs.Position);
                }
            }
            finally
            {
                CurrentDisplayInfo = current;
            }
        }

        /// <summary>
        /// Checks what the stream would write against its schemas, and the references between
        /// its entities.
        /// </summary>
        protected override bool DoValidation(out ICollection<string> errors)
        {
            List<string> found = new List<string>();
            MaintainState(delegate
            {
                SetModelData();
                Cleanup();
                using (MemoryStream ms = new MemoryStream())
                {
                    ModelUtil.Serialize(Serializer, ms, Encoding, this, Namespaces);
                    ms.Position = 0;
                    found.AddRange(ValidateSchema(ms));
                }
                ValidateReferences(found);
            });
            errors = found;
            return found.Count == 0;
        }

        #endregion

        #region Helpers of the derived files

        internal void SetRcdStreamProperties(TargetStreamType type, Encoding encoding)
        {
            _type = type;
            _encoding = encoding;
        }

        /// <summary>
        /// Sets the target stream properties of a deserialized file; its display is this one's.
        /// </summary>
        internal void SetTargetStreamProperties(Guid hostID, string cardPath, string filePath, string name,
            bool canImport, bool canExport, bool canValidate, bool canMerge, FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator)
        {
            SetTargetStreamProperties(hostID, cardPath, CurrentDisplayInfo, filePath, name, canImport, canExport,
                canValidate, canMerge, importCreator, exportCreator);
        }

        /// <summary>
        /// Spatial items are read into the model when the guidance data may be read, and always for
        /// an internal import (copy, delete and the list of associated files need them).
        /// </summary>
        internal static bool CanCopySpatialItems(ILicensedFeatures features, bool isInternal)
        {
            return isInternal || (features != null && !features.ReadGuidanceDataRestricted);
        }

        internal static bool CanCopySurfaceWaterManagementItems(ILicensedFeatures features, bool isInternal)
        {
            return isInternal || (features != null && !features.SurfaceWaterManagementRestricted);
        }

        /// <summary>
        /// The path to import from: the card file itself, or a converted temporary copy of it when
        /// the file is of an older version.
        /// </summary>
        protected string DoXmlConversion(XpathUtil util, XpathUtilValidator needsConversion, FileHandler converter)
        {
            if (needsConversion(util))
            {
                return SafeConvert(FilePath, converter);
            }

            return FilePath;
        }

        protected string DoXmlConversion(RcdXpathUtil util, FileHandler converter)
        {
            return DoXmlConversion(util, delegate(XpathUtil u) { return !((RcdXpathUtil)u).IsValid; }, converter);
        }

        /// <summary>
        /// The alias of a field file: client/farm/field/kind as the file names them.
        /// </summary>
        protected string GetAlias(string alias, XpathUtilCreator creator)
        {
            if (!IsExported)
            {
                return alias;
            }

            try
            {
                using (FileStream stream = ImportCreator(FilePath))
                {
                    RcdXpathUtil util = creator(stream);
                    return GetCfftName(util.ClientName, util.FarmName, util.FieldName, alias);
                }
            }
            catch (Exception)
            {
                return alias;
            }
        }

        protected static void DeleteIfContainsNoFilesOrDirectories(string dirPath)
        {
            if (!string.IsNullOrEmpty(dirPath) && FileSystem.Current.DirectoryExists(dirPath) &&
                FileSystem.Current.GetFileSystemEntries(dirPath).Length == 0)
            {
                FileSystem.Current.DeleteDirectory(dirPath, false);
            }
        }

#pragma warning disable 618 // the items' file methods are meant for the streams that hold them
        protected static void ImportSpatialLayer(ISpatialItem item)
        {
            if (item != null)
            {
                item.ImportSpatialLayer();
            }
        }

        protected static void ImportSpatialLayers<TItem>(IEnumerable<TItem> items) where TItem : ISpatialItem
        {
            if (items != null)
            {
                foreach (TItem item in items)
                {
                    ImportSpatialLayer(item);
                }
            }
        }

        protected static void ExportSpatialLayer(ISpatialItem item)
        {
            if (item != null)
            {
                item.ExportSpatialLayer();
            }
        }

        protected static void ExportSpatialLayers<TItem>(IEnumerable<TItem> items) where TItem : ISpatialItem
        {
            if (items != null)
            {
                foreach (TItem item in items)
                {
                    ExportSpatialLayer(item);
                }
            }
        }

        protected static void CopySpatialItem(ISpatialItem item, string cardPath, bool overwrite)
        {
            if (item != null)
            {
                item.Copy(cardPath, overwrite);
            }
        }

        protected static void CopySpatialItems<TItem>(IEnumerable<TItem> items, string cardPath, bool overwrite)
            where TItem : ISpatialItem
        {
            if (items != null)
            {
                foreach (TItem item in items)
                {
                    CopySpatialItem(item, cardPath, overwrite);
                }
            }
        }

        protected static void DeleteSpatialItem(ISpatialItem item)
        {
            if (item != null)
            {
                item.Delete();
            }
        }

        protected static void DeleteSpatialItems<TItem>(IEnumerable<TItem> items) where TItem : ISpatialItem
        {
            if (items != null)
            {
                foreach (TItem item in items)
                {
                    DeleteSpatialItem(item);
                }
            }
        }

        protected static FileInfo[] GetAssociatedFiles(ISpatialItem item)
        {
            return item != null ? item.GetAssociatedFiles() : new FileInfo[0];
        }

        protected static FileInfo[] GetAssociatedFiles<TItem>(IEnumerable<TItem> items) where TItem : ISpatialItem
        {
            List<FileInfo> files = new List<FileInfo>();
            if (items != null)
            {
                foreach (TItem item in items)
                {
                    files.AddRange(GetAssociatedFiles(item));
                }
            }
            return files.ToArray();
        }
#pragma warning restore 618

        #endregion

        #region Private Methods

        private ICollection<string> ValidateSchema(Stream stream)
        {
            List<string> errors = Errors;
            Errors = new List<string>();
            try
            {
                new SchemaValidation().Validate(stream, Schemas, ValidationHandler);
                return Errors;
            }
            finally
            {
                Errors = errors;
            }
        }

        #endregion
    }
}
