/*
 * Builds the stream list for an RCD card from fixed files at the card root, from "*.fdl", "*.bpc"
 * and "*.fdr" files there, from per-field Guid folders and from Guid folders under "Machine". Each
 * file kind is routed to its own creator delegate. Typed properties filter the shared list on
 * every read. Deleting a log stream first removes its load resolution files, but only those that
 * no other log stream refers to. Dispose releases all streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Models.RCD;


namespace RallaRia.EIC.Models.RCD
{
    public class RcdCardModel : CardModel<IRcdStream>, IRcdCardModel, IDisposable
    {
        /// <summary>
        /// Compared with == in AddDirectorySpecificFiles, so only a folder named exactly "Machine",
        /// in this case, is treated as the machine folder.
        /// </summary>
        public const string MachineFolder = "Machine";
        #region File Formats

        /// <summary>
        /// These paths are fixed in the constructor from CardPath, so they name files at the card
        /// root only.
        /// </summary>
        protected readonly string SetupFilePath;
        protected readonly string GlobalFilePath;
        protected readonly string AbCurveGlobalFilePath;

        #endregion

        #region Stream Creators

        /// <summary>
        /// Each creator turns a matched file into a stream of one type; the properties below find
        /// streams again through that type.
        /// </summary>
        protected readonly Delegates.StreamCreator<IRcdStream> SetupCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> LogCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> AbCurveFieldStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> AbCurveGlobalStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> FieldExportStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> FieldFlagStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> FieldImportExportStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> GlobalStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> WaterManagementStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> TankFillCalculatorStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> TransportLogStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> FuelDiaryLogStreamCreator;
        protected readonly Delegates.StreamCreator<IRcdStream> LoadFileStreamCreator;

        #endregion

        #region Constructors

        public RcdCardModel(string cardPath, DisplayInfo displayInfo, Delegates.StreamDeletor<IRcdStream> streamDeletor,
                     Delegates.StreamCreator<IRcdStream> setupStreamCreator,
                     Delegates.StreamCreator<IRcdStream> logStreamCreator,
                     Delegates.StreamCreator<IRcdStream> abCurveFieldStreamCreator,
                     Delegates.StreamCreator<IRcdStream> abCurveGlobalStreamCreator,
                     Delegates.StreamCreator<IRcdStream> fieldExportStreamCreator,
                     Delegates.StreamCreator<IRcdStream> fieldFlagStreamCreator,
                     Delegates.StreamCreator<IRcdStream> fieldImportExportStreamCreator,
                     Delegates.StreamCreator<IRcdStream> globalStreamCreator,
                     Delegates.StreamCreator<IRcdStream> waterManagementStreamCreator,
                     Delegates.StreamCreator<IRcdStream> tankFillCalculatorStreamCreator,
                     Delegates.StreamCreator<IRcdStream> transportLogStreamCreator,
                     Delegates.StreamCreator<IRcdStream> fuelDiaryLogStreamCreator,
                     Delegates.StreamCreator<IRcdStream> loadFileStreamCreator)
            : base(cardPath, displayInfo, streamDeletor)
        {
            if (setupStreamCreator == null)
                throw new ArgumentNullException("setupStreamCreator");
            if (logStreamCreator == null)
                throw new ArgumentNullException("logStreamCreator");
            if (abCurveFieldStreamCreator == null)
                throw new ArgumentNullException("abCurveFieldStreamCreator");
            if (abCurveGlobalStreamCreator == null)
                throw new ArgumentNullException("abCurveGlobalStreamCreator");
            if (fieldExportStreamCreator == null)
                throw new ArgumentNullException("fieldExportStreamCreator");
            if (fieldFlagStreamCreator == null)
                throw new ArgumentNullException("fieldFlagStreamCreator");
            if (fieldImportExportStreamCreator == null)
                throw new ArgumentNullException("fieldImportExportStreamCreator");
            if (globalStreamCreator == null)
                throw new ArgumentNullException("globalStreamCreator");
            if (waterManagementStreamCreator == null)
                throw new ArgumentNullException("waterManagementStreamCreator");
            if (tankFillCalculatorStreamCreator == null)
                throw new ArgumentNullException("tankFillCalculatorStreamCreator");
            if (transportLogStreamCreator == null)
                throw new ArgumentNullException("transportLogStreamCreator");
            if (fuelDiaryLogStreamCreator == null)
                throw new ArgumentNullException("fuelDiaryLogStreamCreator");

            // CardPath is read here after the base constructor has set it, e.g. a card path "card"
            // gives "card\setup.fds" on Windows.
            SetupFilePath = Path.Combine(CardPath, "setup.fds");
            GlobalFilePath = Path.Combine(CardPath, SpatialCatalogNames.GlobalCatalog);
            AbCurveGlobalFilePath = Path.Combine(CardPath, SpatialCatalogNames.ABCurvesCatalog);

            SetupCreator = setupStreamCreator;
            LogCreator = logStreamCreator;
            AbCurveFieldStreamCreator = abCurveFieldStreamCreator;
            AbCurveGlobalStreamCreator = abCurveGlobalStreamCreator;
            FieldExportStreamCreator = fieldExportStreamCreator;
            FieldFlagStreamCreator = fieldFlagStreamCreator;
            FieldImportExportStreamCreator = fieldImportExportStreamCreator;
            GlobalStreamCreator = globalStreamCreator;
            WaterManagementStreamCreator = waterManagementStreamCreator;
            TankFillCalculatorStreamCreator = tankFillCalculatorStreamCreator;
            TransportLogStreamCreator = transportLogStreamCreator;
            FuelDiaryLogStreamCreator = fuelDiaryLogStreamCreator;
            LoadFileStreamCreator = loadFileStreamCreator;

            // Runs last so that the paths and creators are assigned before any refresh work can
            // use them.
            Refresh();
        }

        #endregion

        #region IRcdCardModel Members

        #region Properties

        /// <summary>
        /// Each list property filters Streams again on every read and returns a new list, empty
        /// when nothing matches.
        /// </summary>
        public IList<ILoadStream> LoadStreams
        {
            get { return GetStreams<ILoadStream>(Streams, Enums.TargetStreamType.Load); }
        }

        public ISetupStream SetupStream
        {
            get
            {
                IList<ISetupStream> streams = GetStreams<ISetupStream>(Streams, Enums.TargetStreamType.Setup);
                // A card holds at most one useful setup stream here: the first match is returned,
                // or null when there is none.
                return streams.Count > 0 ? streams[0] : null;
            }
        }

        public IList<ILogStream> LogStreams
        {
            get { return GetStreams<ILogStream>(Streams, Enums.TargetStreamType.Log); }
        }

        public IList<ITankFillCalculatorStream> TankFillCalculatorStreams
        {
            get { return GetStreams<ITankFillCalculatorStream>(Streams, Enums.TargetStreamType.TankFillCalculator); }
        }

        public IList<IFieldExportStream> FieldExportStreams
        {
            get { return GetStreams<IFieldExportStream>(Streams, Enums.TargetStreamType.FieldExport); }
        }

        public IList<IFieldImportExportStream> FieldImportExportStreams
        {
            get { return GetStreams<IFieldImportExportStream>(Streams, Enums.TargetStreamType.FieldImportExport); }
        }

        public IList<IFieldFlagStream> FieldFlagStreams
        {
            get { return GetStreams<IFieldFlagStream>(Streams, Enums.TargetStreamType.FieldFlag); }
        }

        public IGlobalStream GlobalStream
        {
            get
            {
                IList<IGlobalStream> streams = GetStreams<IGlobalStream>(Streams, Enums.TargetStreamType.Global);
                return streams.Count > 0 ? streams[0] : null;
            }
        }

        public IList<IFieldABCurveStream> FieldABCurveStreams
        {
            get { return GetStreams<IFieldABCurveStream>(Streams, Enums.TargetStreamType.FieldABCurve); }
        }

        public IList<ISurfaceWaterManagementStream> SurfaceWaterManagementStreams
        {
            get { return GetStreams<ISurfaceWaterManagementStream>(Streams, Enums.TargetStreamType.SurfaceWaterManagement); }
        }

        public IGlobalABCurveStream GlobalABCurveStream
        {
            get
            {
                IList<IGlobalABCurveStream> streams = GetStreams<IGlobalABCurveStream>(Streams, Enums.TargetStreamType.GlobalABCurve);
                return streams.Count > 0 ? streams[0] : null;
            }
        }

        public IList<ITransportLogStream> TransportLogStreams
        {
            get { return GetStreams<ITransportLogStream>(Streams, Enums.TargetStreamType.Transport); }
        }

        public IList<IFuelDiaryStream> FuelDiaryStreams
        {
            get { return GetStreams<IFuelDiaryStream>(Streams, Enums.TargetStreamType.FuelDiary); }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Refreshes first, so the search covers the files on disk at call time. Only streams that
        /// implement ISearchableByFieldEntity&lt;IField&gt; are checked, and each check runs inside
        /// the callback given to MaintainState. The result is empty when no stream holds fieldID.
        /// </summary>
        public IList<IRcdStream> FindByFieldID(Guid fieldID)
        {
            List<IRcdStream> returnList = new List<IRcdStream>();

            Refresh();

            IList<IRcdStream> streams = GetAllStreams();

            foreach (IRcdStream stream in streams)
            {
                if (stream is ISearchableByFieldEntity<IField>)
                {
                    MaintainState(stream, fieldStream =>
                    {
                        if (((ISearchableByFieldEntity<IField>) fieldStream).HasInstance(fieldID))
                        {
                            returnList.Add(fieldStream);
                        }
                    });
                }
            }

            return returnList;
        }

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases every stream through the base; this object does not close anything else.
        /// </summary>
        public void Dispose()
        {
            ReleaseAllStreams();
        }

        #endregion

        public IList<IRcdStream> GetStreams(Enums.TargetStreamType type)
        {
            return GetStreams<IRcdStream>(Streams, type);
        }

        #region Methods

        protected override void DoRefresh()
        {
            // Clears the earlier results first; if the card folder is missing, the list stays
            // empty.
            Reset();

            if (RallaRia.Core.FileSystem.Current.DirectoryExists(CardPath))
            {
                AddTopLevelFiles();
                AddDirectorySpecificFiles();
            }
        }

        /// <summary>
        /// For a deletable log stream, its load resolution files are cleaned up before the base
        /// removes the stream. Log streams that are not yet in memory are imported so that their
        /// file lists can be compared, and are released in the finally block even if a file delete
        /// throws. base.Delete runs for every stream, log or not.
        /// </summary>
        protected override void Delete(Guid id, IRcdStream stream, string name)
        {
            if (stream.CanDelete && stream is ILogStream)
            {
                IList<ILogStream> allStreams = LogStreams;
                IList<ILogStream> imported = ImportStreamsNotInMemory(allStreams);
                try
                {
                    DeleteLoadFiles(stream as ILogStream, allStreams);
                }
                finally
                {
                    ReleaseImportedStreams(imported);
                }
            }
            base.Delete(id, stream, name);
        }

        /// <summary>
        /// The three fixed files go through AddFile; the wildcard patterns are searched only at the
        /// card root, not in subfolders.
        /// </summary>
        protected virtual void AddTopLevelFiles()
        {
            AddFile(CardPath, SetupFilePath, SetupCreator);
            AddFile(CardPath, GlobalFilePath, GlobalStreamCreator);
            AddFile(CardPath, AbCurveGlobalFilePath, AbCurveGlobalStreamCreator);
            AddFiles(CardPath, CardPath, "*.fdl", LogCreator);
            AddFiles(CardPath, CardPath, "*.bpc", TankFillCalculatorStreamCreator);
            AddFiles(CardPath, CardPath, "*.fdr", LoadFileStreamCreator);
        }

        /// <summary>
        /// Folders whose names parse as Guids are field folders, "Machine" is the machine folder,
        /// and any other folder is skipped.
        /// </summary>
        protected virtual void AddDirectorySpecificFiles()
        {
            foreach (string dir in RallaRia.Core.FileSystem.Current.GetDirectories(CardPath))
            {
                var dirName = RallaRia.Core.Util.DirUtil.GetFolderName(dir);
                if (RallaRia.Core.Util.StringUtil.IsGuidString(dirName))
                {
                    AddFieldSpecificFiles(dir);
                }

                else if (dirName == MachineFolder)
                {
                    AddMachineSpecificFiles(dir);
                }
            }
        }

        /// <summary>
        /// Only Guid-named folders inside Machine are searched, for transport logs (*.bpt) and fuel
        /// diaries (*.bpf).
        /// </summary>
        protected virtual void AddMachineSpecificFiles(string dir)
        {
            foreach (string subDir in RallaRia.Core.FileSystem.Current.GetDirectories(dir))
            {
                if (RallaRia.Core.Util.StringUtil.IsGuidString(RallaRia.Core.Util.DirUtil.GetFolderName(subDir)))
                {
                    AddFiles(CardPath, subDir, "*.bpt", TransportLogStreamCreator);
                    AddFiles(CardPath, subDir, "*.bpf", FuelDiaryLogStreamCreator);
                }
            }
        }

        /// <summary>
        /// Searches one field folder for each catalog name.
        /// </summary>
        protected virtual void AddFieldSpecificFiles(string dir)
        {
            AddFiles(CardPath, dir, SpatialCatalogNames.ExportOnlyCatalog, FieldExportStreamCreator);
            AddFiles(CardPath, dir, SpatialCatalogNames.ImportExportCatalog, FieldImportExportStreamCreator);
            AddFiles(CardPath, dir, SpatialCatalogNames.ABCurvesCatalog, AbCurveFieldStreamCreator);
            // The format turns "{0}.SpatialCatalog" into "*-*-*-*-*.SpatialCatalog", which matches
            // names with four hyphens, such as a Guid.
            AddFiles(CardPath, dir, string.Format(SpatialCatalogNames.FieldFlagCatalog, "*-*-*-*-*"), FieldFlagStreamCreator);
            AddFiles(CardPath, dir, SpatialCatalogNames.WaterManagementCatalog, WaterManagementStreamCreator);
        }

        /// <summary>
        /// Returns false as soon as any log stream with a different Name lists a file with the same
        /// full path. Streams that share streamName, including the one being deleted, are skipped.
        /// When no other stream refers to the file, or allStreams is empty, it returns true.
        /// </summary>
        protected static bool CanDeleteLoadFile(FileSystemInfo loadToDelete, string streamName, IEnumerable<ILogStream> allStreams)
        {
            foreach (ILogStream stream in allStreams)
            {
                if (stream.Name != streamName)
                {
                    foreach (FileInfo file in stream.LoadResolutionFiles)
                    {
                        if (file.FullName == loadToDelete.FullName)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Filters by Type and casts to T; a stream whose Type matches but which does not implement
        /// T throws InvalidCastException.
        /// </summary>
        protected static IList<T> GetStreams<T>(IEnumerable<IRcdStream> allStreams, Enums.TargetStreamType type) where T : IRcdStream
        {
            List<T> returnList = new List<T>();
            foreach (IRcdStream stream in allStreams)
            {
                if (stream.Type == type)
                {
                    returnList.Add((T) stream);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Returns only the streams this call imported, so the later release leaves streams that
        /// were already loaded alone. A stream that fails to import, including one that is not an
        /// IImport, is skipped and left out of the result.
        /// </summary>
        protected static IList<ILogStream> ImportStreamsNotInMemory(IEnumerable<ILogStream> allLogStreams)
        {
            List<ILogStream> imported = new List<ILogStream>();
            foreach (ILogStream stream in allLogStreams)
            {
                if (!stream.IsImported)
                {
                    try
                    {
                        ((IImport) stream).Import();
                        imported.Add(stream);
                    }
                    catch
                    {
                        //Swallow any import issues
                    }
                }
            }
            return imported;
        }

        /// <summary>
        /// Each release has its own try, so one failure does not stop the rest from being released.
        /// </summary>
        protected static void ReleaseImportedStreams(IEnumerable<ILogStream> importedLogStreams)
        {
            foreach (ILogStream stream in importedLogStreams)
            {
                try
                {
                    stream.Release();
                }
                catch
                {
                    // Swallow any release issues
                }
            }
        }

        /// <summary>
        /// Deletes each load resolution file of logStream unless another log stream still refers to
        /// it. FileInfo.Delete does not throw when the file is already gone.
        /// </summary>
        protected static void DeleteLoadFiles(ILogStream logStream, IEnumerable<ILogStream> allLogStreams)
        {
            foreach (FileInfo file in logStream.LoadResolutionFiles)
            {
                if (CanDeleteLoadFile(file, logStream.Name, allLogStreams))
                {
                    file.Delete();
                }
            }
        }

        #endregion
    }
}
