/*
 * Builds the stream list for a GSx card by scanning the card root and each "cl*" subfolder for
 * boundary, log, yield, setup and guidance files. Each file kind goes to its own creator delegate,
 * and every search is repeated with lowercase and uppercase folder names and file patterns. The
 * constructor checks the creators, stores the ones it uses, then calls Refresh, which reaches
 * DoRefresh to clear and rebuild the list. GetStreams then filters that list by stream type.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RallaRia.EIC.Models.GSx
{
    public class GSxCardModel : CardModel<IGSxStream>
    {
        /// <summary>
        /// Folder names are given in lowercase; AddGsxFiles also tries each one with ToUpper, so
        /// "pfdata" and "PFDATA" are both searched.
        /// </summary>
        private const string PfDataDir = "pfdata";
        private const string PfDocDir = "pfdoc";
        private const string PfSetupDir = "pfsetup";
        private const string PfLinesDir = "pflines";
        private const string BoundaryExtension = "*.gsb";
        private const string LogExtension = "*.gsd";
        private const string SetupExtension = "*.gss";
        private const string YieldExtension = "*.gsy";
        /// <summary>
        /// These creators are set once in the constructor and are never null afterwards, since each
        /// one is checked there.
        /// </summary>
        private readonly Delegates.StreamCreator<IGSxStream> _gsbStreamCreator;
        private readonly Delegates.StreamCreator<IGSxStream> _gsdStreamCreator;
        private readonly Delegates.StreamCreator<IGSxStream> _gssStreamCreator;
        private readonly Delegates.StreamCreator<IGSxStream> _gsyStreamCreator;
        private readonly Delegates.StreamCreator<IGSxStream> _guidanceStreamCreator;
        /// <summary>
        /// When false, GetFilePath ignores the folder names and every pattern is matched directly
        /// inside the directory being scanned.
        /// </summary>
        private readonly bool _appendStandardPath;

        public GSxCardModel(string cardPath, Delegates.StreamDeletor<IGSxStream> streamDeletor,
            Delegates.StreamCreator<IGSxStream> gsbStreamCreator, Delegates.StreamCreator<IGSxStream> gsdStreamCreator,
            Delegates.StreamCreator<IGSxStream> gspStreamCreator, Delegates.StreamCreator<IGSxStream> gssStreamCreator,
            Delegates.StreamCreator<IGSxStream> gsyStreamCreator,
            Delegates.StreamCreator<IGSxStream> guidanceStreamCreator,
            Delegates.StreamCreator<IGSxStream> varietyLocatorStreamCreator, bool appendStandardPath)
            : base(cardPath, DisplayInfo.GetCurrentDisplayInfo(DisplayName.GSD4), streamDeletor)
        {
            if (gsbStreamCreator == null)
                throw new ArgumentNullException("gsbStreamCreator");
            if (gsdStreamCreator == null)
                throw new ArgumentNullException("gsdStreamCreator");
            if (gspStreamCreator == null)
                throw new ArgumentNullException("gspStreamCreator");
            if (gssStreamCreator == null)
                throw new ArgumentNullException("gssStreamCreator");
            if (gsyStreamCreator == null)
                throw new ArgumentNullException("gsyStreamCreator");
            if (guidanceStreamCreator == null)
                throw new ArgumentNullException("guidanceStreamCreator");
            if (varietyLocatorStreamCreator == null)
                throw new ArgumentNullException("varietyLocatorStreamCreator");

            _gsbStreamCreator = gsbStreamCreator;
            _gsdStreamCreator = gsdStreamCreator;
            _gssStreamCreator = gssStreamCreator;
            _gsyStreamCreator = gsyStreamCreator;
            _guidanceStreamCreator = guidanceStreamCreator;
            _appendStandardPath = appendStandardPath;

            // Runs last so that every creator field is already assigned before any refresh work
            // can use it.
            Refresh();
        }

        /// <summary>
        /// Returns a new list on each call, empty when no stream has the requested type.
        /// </summary>
        public IList<IGSxStream> GetStreams(Enums.TargetStreamType type)
        {
            return GetStreams<IGSxStream>(Streams, type);
        }

        protected override void DoRefresh()
        {
            // Clears the earlier results first, so a repeated refresh does not add the same files
            // twice.
            Reset();
            if (RallaRia.Core.FileSystem.Current.DirectoryExists(CardPath))
            {
                AddGsxFiles(CardPath);

                // Each "cl*" subfolder is scanned with the same layout as the root, and its
                // streams join the same list as the root's.
                foreach (string dir in RallaRia.Core.FileSystem.Current.GetDirectories(CardPath, "cl*"))
                {
                    if (RallaRia.Core.FileSystem.Current.DirectoryExists(dir))
                    {
                        // The path handed on keeps a trailing separator, e.g. "card\cl1" becomes
                        // "card\cl1\".
                        AddGsxFiles(String.Concat(dir, Path.DirectorySeparatorChar));
                    }
                }
            }
        }

        /// <summary>
        /// Searches four folders, each under both casings, and tries both the lowercase and the
        /// uppercase form of each pattern. For example, with dir "card\" and _appendStandardPath
        /// true, it looks for "*.gsb" and "*.GSB" in "card\pfdata" and then in "card\PFDATA".
        /// </summary>
        private void AddGsxFiles(string dir)
        {
            string pfDataPath = GetFilePath(dir, PfDataDir);

            AddFiles(CardPath, pfDataPath, BoundaryExtension, _gsbStreamCreator);
            AddFiles(CardPath, pfDataPath, LogExtension, _gsdStreamCreator);
            AddFiles(CardPath, pfDataPath, YieldExtension, _gsyStreamCreator);

            // The uppercase patterns repeat the search for files whose names are written in
            // capitals.
            AddFiles(CardPath, pfDataPath, BoundaryExtension.ToUpper(), _gsbStreamCreator);
            AddFiles(CardPath, pfDataPath, LogExtension.ToUpper(), _gsdStreamCreator);
            AddFiles(CardPath, pfDataPath, YieldExtension.ToUpper(), _gsyStreamCreator);

            // With _appendStandardPath false this yields dir again, so the same directory is
            // searched a second time.
            pfDataPath = GetFilePath(dir, PfDataDir.ToUpper());

            AddFiles(CardPath, pfDataPath, BoundaryExtension, _gsbStreamCreator);
            AddFiles(CardPath, pfDataPath, LogExtension, _gsdStreamCreator);
            AddFiles(CardPath, pfDataPath, YieldExtension, _gsyStreamCreator);
            AddFiles(CardPath, pfDataPath, BoundaryExtension.ToUpper(), _gsbStreamCreator);
            AddFiles(CardPath, pfDataPath, LogExtension.ToUpper(), _gsdStreamCreator);
            AddFiles(CardPath, pfDataPath, YieldExtension.ToUpper(), _gsyStreamCreator);

            // Setup files (*.gss) are looked for in pfdoc and in pfsetup, and both feed the same
            // setup creator.
            string pfdocPath = GetFilePath(dir, PfDocDir);

            AddFiles(CardPath, pfdocPath, SetupExtension, _gssStreamCreator);
            AddFiles(CardPath, pfdocPath, SetupExtension.ToUpper(), _gssStreamCreator);

            pfdocPath = GetFilePath(dir, PfDocDir.ToUpper());

            AddFiles(CardPath, pfdocPath, SetupExtension, _gssStreamCreator);
            AddFiles(CardPath, pfdocPath, SetupExtension.ToUpper(), _gssStreamCreator);

            string pfSetupPath = GetFilePath(dir, PfSetupDir);

            AddFiles(CardPath, pfSetupPath, SetupExtension, _gssStreamCreator);
            AddFiles(CardPath, pfSetupPath, SetupExtension.ToUpper(), _gssStreamCreator);

            pfSetupPath = GetFilePath(dir, PfSetupDir.ToUpper());

            AddFiles(CardPath, pfSetupPath, SetupExtension, _gssStreamCreator);
            AddFiles(CardPath, pfSetupPath, SetupExtension.ToUpper(), _gssStreamCreator);

            string pfLinesPath = GetFilePath(dir, PfLinesDir);

            // Guidance files use exact file names, not wildcards, and each one goes to the single
            // guidance creator.
            AddFiles(CardPath, pfLinesPath, "ablines.dat", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "circles.dat", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "curves.dat", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "ABLINES.DAT", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "CIRCLES.DAT", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "CURVES.DAT", _guidanceStreamCreator);

            pfLinesPath = GetFilePath(dir, PfLinesDir.ToUpper());

            AddFiles(CardPath, pfLinesPath, "ablines.dat", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "circles.dat", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "curves.dat", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "ABLINES.DAT", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "CIRCLES.DAT", _guidanceStreamCreator);
            AddFiles(CardPath, pfLinesPath, "CURVES.DAT", _guidanceStreamCreator);
        }

        /// <summary>
        /// Keeps only the streams whose Type equals type, in list order, and casts each to T.
        /// </summary>
        private static IList<T> GetStreams<T>(IEnumerable<IGSxStream> allStreams, Enums.TargetStreamType type) where T : IGSxStream
        {
            List<T> gsb = new List<T>();
            foreach (IGSxStream stream in allStreams)
            {
                if (stream.Type == type)
                {
                    gsb.Add((T) stream);
                }
            }
            return gsb;
        }

        /// <summary>
        /// Despite the parameter names, this receives the directory being scanned and the folder
        /// name to add to it. Path.Combine("card\", "pfdata") gives "card\pfdata".
        /// </summary>
        private string GetFilePath(string cardPath, string pfDataFmt)
        {
            string dataDir = cardPath;
            if (_appendStandardPath)
            {
                dataDir = Path.Combine(cardPath, pfDataFmt);
            }
            return dataDir;
        }
    }
}
