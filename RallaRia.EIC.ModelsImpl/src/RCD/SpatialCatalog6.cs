/*
 * Holds a field's guidance data (AB lines, circle tracks and curved track lines) as an
 * XML-serializable global stream, and plugs it into the RcdStream base for import, export, copy,
 * delete and reference validation. AB lines and circle tracks are kept in editable lists.
 * SetReferences fills these lists from the deserialized arrays, and SetModelData writes them back
 * into _SpatialItems. Curved track lines are always read straight from the array. The serializer,
 * namespace prefixes and compiled schema set are built once in the static constructor and shared
 * by every instance. The public setters check the licensed features before changing any guidance
 * data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing.Design;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RCDFileSchemaVersion = RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.FileSchemaContentVersionInfoType;
using RallaRia.EIC.Tools;
using RallaRia.EIC.Tools.UI;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.SpatialTools;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	#region SpatialCatalog Class

	/// <summary>
    /// This object contains all guidance lines and swaths in a field.
    /// </summary>
	[System.Xml.Serialization.XmlRootAttribute("SpatialCatalog", Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog")]
	[Serializable, DesignerCategory("code"), GeneratedCode("xsd", "2.0.50727.42")]
	public class SpatialCatalog6 : RcdStream<SpatialCatalog6>, IGlobalStream
	{
	    #region Constants, Fields, Constructor, and Destructor

        private const string _modelCategory = "Global Stream Model";
		private const string _ns = "rcdspcat";

		/// <summary>
		/// Built once from SchemaVersions and assigned to each instance made with the full
		/// constructor, so those instances share one version object.
		/// </summary>
		private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;

		private static readonly XmlSerializer _serializer;
		private static readonly XmlSerializerNamespaces _namespaces;
        private static readonly XmlSchemaSet _schemas;

        [System.Xml.Serialization.XmlElementAttribute("FileSchemaVersion")]
		public RCDFileSchemaVersion _FileSchemaVersion;
		[System.Xml.Serialization.XmlElementAttribute("SourceApp")]
		public SourceAppVersionInfoType _SourceApp;
		[System.Xml.Serialization.XmlElementAttribute("SpatialItems")]
		public SpatialCatalogSpatialItems4 _SpatialItems;

		/// <summary>
		/// Runs once per process, before first use. The serializer, prefixes and compiled schemas
		/// it builds are handed out by the Serializer, Namespaces and Schemas overrides.
		/// </summary>
		static SpatialCatalog6()
		{
			_serializer = new XmlSerializer(typeof(SpatialCatalog6));
			_namespaces = new XmlSerializerNamespaces();
            _schemas = new XmlSchemaSet();

			// Prefix-to-namespace pairs used when writing XML, so elements carry these short
			// prefixes instead of generated ones.
			_namespaces.Add("rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			_namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
			_namespaces.Add(_ns, "urn:schemas-rallaria-com:RCD:SpatialCatalog");
			_namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
			_namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
			_namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");

			// Schemas are read from string resources; they are added with a null target namespace
			// so each schema's own targetNamespace applies.
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogBase)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalog)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.SpatialTypes)));

			// Compiling resolves cross-schema references up front; a missing or inconsistent
			// schema fails here, inside the type initializer.
			_schemas.Compile();

            _fileSchemaVersion = new FileSchemaContentVersionInfoType(
                new BasicVersionInfoType(SchemaVersions.GlobalVersion.Major, SchemaVersions.GlobalVersion.Minor),
                new BasicVersionInfoType(SchemaVersions.RepresentationSystemContentVersion.Major, SchemaVersions.RepresentationSystemContentVersion.Minor),
                new BasicVersionInfoType(SchemaVersions.UnitSystemContentVersion.Major, SchemaVersions.UnitSystemContentVersion.Minor));
        }

        /// <summary>
        /// Working copies of AB lines and circle tracks, separate from the _SpatialItems arrays.
        /// They stay in step only through SetReferences (arrays to lists) and SetModelData (lists
        /// to arrays).
        /// </summary>
        private IList<IABLine> _abLines = new List<IABLine>();
        private IList<ICircleTrack> _circleTracks = new List<ICircleTrack>();

        public SpatialCatalog6()
		{
		}

		/// <summary>
		/// Stamps the new stream with the shared schema version and the installed source
		/// application version. The parameterless constructor leaves both null for deserialization.
		/// </summary>
		public SpatialCatalog6(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.Global, hostID, cardPath, filePath, true, true, false, DefaultEncoding, importCreator, exportCreator, features)
		{
			_FileSchemaVersion = _fileSchemaVersion;
			_SourceApp = InstalledSourceAppVersion;
		}
        #endregion

        #region ITargetStream Members

        [XmlIgnoreAttribute]
		public override string Alias
		{
			get
			{
				return ModelsImpl.GlobalSpatialCatalogAlias;
			}
		}

        [XmlIgnore]
		public override IFileSchemaVersion FileSchemaVersion
		{
			get
			{
				return _FileSchemaVersion;
			}
		}

        [XmlIgnore]
		public override ISourceAppVersionInfo SourceAppVersion
		{
			get
			{
				return _SourceApp;
			}
		}
		#endregion

        #region IGlobalStream Members

        [Category(_modelCategory)]
        [XmlIgnore]
        [DisplayName("Curved Track Lines")]
        [TypeConverter(typeof(CollectionConverter<ICurvedTrackLine>))]
        public IList<ICurvedTrackLine> CurvedTrackLines
        {
            get
            {
                // Builds a new list on every call, so adding to or removing from the returned list
                // does not change _SpatialItems; assign through the setter instead.
                return _SpatialItems != null ? ModelUtil.CreateList<ICurvedTrackLine>(_SpatialItems._CurvedTrackLine) : new List<ICurvedTrackLine>();
            }
            set
            {
                ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
                ModelUtil.VerifyNotNull(value, "CurvedTrackLines");
                EnsureSpatialItems();
                // The converter is chosen from CurrentDisplayInfo and writes the given lines into
                // _SpatialItems._CurvedTrackLine.
                SpatialCatalog6Converter.GetConverter(CurrentDisplayInfo).CopyToArray(_SpatialItems, value);
            }
        }

        [Category(_modelCategory)]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Curved Track Line")]
		public ICurvedTrackLine CurvedTrackLine
		{
			get
			{
				// Exposes only the first curved track line. It returns null when there are no
				// spatial items or the array is null or empty.
				return _SpatialItems != null && _SpatialItems._CurvedTrackLine != null && _SpatialItems._CurvedTrackLine.Length > 0 ? _SpatialItems._CurvedTrackLine[0] : null;
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);

				EnsureSpatialItems();

				// Replaces the whole array with a single converted line, or clears it. Any other
				// curved lines are discarded, for example three lines become one.
				if (value != null)
					_SpatialItems._CurvedTrackLine = new CurvedTrackLineType[] { CurvedTrackLineType.Create(value) };
				else
					_SpatialItems._CurvedTrackLine = null;
            }
        }

        [Category(_modelCategory)]
        [XmlIgnore]
        [DisplayName("AB Lines")]
        [TypeConverter(typeof(CollectionConverter<IABLine>))]
		public IList<IABLine> ABLines
		{
			get
			{
				return _abLines;
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				ModelUtil.VerifyNotNull(value, "ABLines");

                // Stores the caller's list itself, not a copy, so later edits by the caller are
                // seen here and written out by SetModelData.
                _abLines = value;
			}
        }

        [Category(_modelCategory)]
        [XmlIgnore]
        [DisplayName("Circle Tracks")]
        [TypeConverter(typeof(CollectionConverter<ICircleTrack>))]
		public IList<ICircleTrack> CircleTracks
		{
			get
			{
				return _circleTracks;
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				ModelUtil.VerifyNotNull(value, "CircleTracks");

				_circleTracks = value;
			}
        }
        #endregion

        #region Internal Members

        [XmlIgnore, Browsable(false)]
        internal static string Namespace
		{
			get
			{
				return _ns;
			}
		}
		#endregion
		#region IObject Members

		public override void Release()
		{
			base.Release();

			_FileSchemaVersion = null;
			_SourceApp = null;
			_SpatialItems = null;
		}

		public override void SetReferences()
		{
			if (_SpatialItems != null)
			{
				if (_SpatialItems._ABLine != null)
				{
					foreach (ABLineType abLine in _SpatialItems._ABLine)
						abLine.SetReferences();

                    // After deserialization the list is rebuilt from the array, replacing whatever
                    // list was assigned before. When the array is null, the existing list is kept.
                    _abLines = new List<IABLine>(_SpatialItems._ABLine);
                }

				if (_SpatialItems._CircleTrack != null)
				{
					foreach (CircleType circle in _SpatialItems._CircleTrack)
						circle.SetReferences();

					_circleTracks = new List<ICircleTrack>(_SpatialItems._CircleTrack);
                }

				// Curved lines get this catalog passed in, unlike AB lines and circles, which
				// resolve references without it.
				if (_SpatialItems._CurvedTrackLine != null)
					foreach (CurvedTrackLineType curve in _SpatialItems._CurvedTrackLine)
						curve.SetReferences(this);
			}
		}

		/// <summary>
		/// Checks AB lines, then circles, then curved lines, and returns false at the first item
		/// that fails; later items are not checked. It returns true when _SpatialItems is null.
		/// </summary>
		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (_SpatialItems != null)
			{
				if (_SpatialItems._ABLine != null)
				{
					foreach (ABLineType abLine in _SpatialItems._ABLine)
					{
						if (!abLine.ValidateReferences(errors))
							return false;
					}
				}

				if (_SpatialItems._CircleTrack != null)
				{
					foreach (CircleType circle in _SpatialItems._CircleTrack)
					{
						if (!circle.ValidateReferences(errors))
							return false;
					}
				}

				if (_SpatialItems._CurvedTrackLine != null)
				{
					foreach (CurvedTrackLineType curve in _SpatialItems._CurvedTrackLine)
					{
						if (!curve.ValidateReferences(errors))
							return false;
					}
				}
			}

			return true;
		}
		#endregion

		/// <summary>
		/// The destination shares the source's list and object instances rather than copying them.
		/// _SpatialItems is copied only when CanCopySpatialItems allows it for the destination's
		/// licensed features; otherwise it is cleared.
		/// </summary>
		internal static void CopyData(SpatialCatalog6 destination, SpatialCatalog6 source, bool isInternal)
		{
            destination._abLines = source._abLines;
            destination._circleTracks = source._circleTracks;
			destination._FileSchemaVersion = source._FileSchemaVersion;
			destination._SourceApp = source._SourceApp;
			
			if (CanCopySpatialItems(destination.LicensedFeatures, isInternal))
				destination._SpatialItems = source._SpatialItems;
			else
				destination._SpatialItems = null;
		}
        #region RcdStream Members

        protected override XmlSerializer Serializer
        {
            get
            {
                return _serializer;
            }
        }

        protected override XmlSerializerNamespaces Namespaces
        {
            get
            {
                return _namespaces;
            }
        }

        protected override XmlSchemaSet Schemas
        {
            get
            {
                return _schemas;
            }
        }

        protected override void DoCopy(string cardPath, bool overwrite)
		{
            // The curved track lines' spatial files are copied to the card inside MaintainState
            // before the base class copies the stream itself.
            MaintainState(
                delegate
                {
                    CopySpatialItems(CurvedTrackLines, cardPath, overwrite);
                });

			base.DoCopy(cardPath, overwrite);
		}

		protected override void DoDelete()
		{
            MaintainState(DeleteSpatialItems);

			base.DoDelete();
		}

		protected override void DoExport(Stream stream, bool merge, bool validate)
		{
			// Exports the stream first, then the spatial layers belonging to each curved track
			// line.
			base.DoExport(stream, merge, validate);
			ExportSpatialLayers(CurvedTrackLines);
		}

		protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
		{
			// Imports first so that _SpatialItems is populated before CurvedTrackLines is read for
			// the layer import.
			base.DoImport(stream, merge, validate, isInternal);
			ImportSpatialLayers(CurvedTrackLines);
		}

		protected override MemoryStream DoMerge(Stream firstStream, Stream secondStream)
		{
			// Merging is not supported for this stream; any call throws.
			throw new NotSupportedException();
		}

		protected override FileInfo[] GetAssociatedFiles()
		{
			// Starts from the base stream's files and adds the files tied to each curved track
			// line.
			List<FileInfo> retVal = new List<FileInfo>(base.GetAssociatedFiles());

			MaintainState(
				delegate
				{
					retVal.AddRange(GetAssociatedFiles(CurvedTrackLines));
				});

			return retVal.ToArray();
		}

		protected override void SetData(SpatialCatalog6 catalog, bool isInternal)
		{
			CopyData(this, catalog, isInternal);
		}

		protected override void SetTargetStreamProperties(SpatialCatalog6 obj)
		{
			obj.SetRcdStreamProperties(Type, Encoding);
			obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge, ImportCreator, ExportCreator);
		}

		protected override void Cleanup()
		{
			// When guidance writes are restricted, all spatial items are dropped.
			if (LicensedFeatures.WriteGuidanceDataRestricted)
				_SpatialItems = null;

			// An items object with all three arrays null is removed, so no empty SpatialItems
			// element is written.
			if (_SpatialItems != null &&
				_SpatialItems._ABLine == null &&
				_SpatialItems._CircleTrack == null &&
				_SpatialItems._CurvedTrackLine == null)
			{
				_SpatialItems = null;
			}
		}

		protected override void SetModelData()
		{
			EnsureSpatialItems();

            // Pushes the editable lists into the serialized arrays, converting each item with
            // Create. This must run before serialization, or list edits are lost.
            ModelUtil.CopyToArray(ref _SpatialItems._ABLine, _abLines, delegate(IABLine value) { return ABLineType.Create(value); }, true);
			ModelUtil.CopyToArray(ref _SpatialItems._CircleTrack, _circleTracks, delegate(ICircleTrack value) { return CircleType.Create(value); }, true);
		}
		#endregion
		#region Private members

		/// <summary>
		/// Creates the items container lazily so setters can write into it even when none was
		/// loaded.
		/// </summary>
		private void EnsureSpatialItems()
		{
			if (_SpatialItems == null)
				_SpatialItems = new SpatialCatalogSpatialItems4();
		}

		private void DeleteSpatialItems()
		{
			DeleteSpatialItems(CurvedTrackLines);
		}
		#endregion
	}
	#endregion
}
