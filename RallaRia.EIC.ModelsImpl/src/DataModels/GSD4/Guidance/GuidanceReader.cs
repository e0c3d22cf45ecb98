using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.IO;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using UnitSystem = RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.Guidance
{
    /// <summary>
    /// Reads AB lines and circle tracks from guidance data files.
    /// </summary>
    public class GuidanceReader : MarshalByRefObject , IReader
    {

        #region Private members

        RallaRia.EIC.Models.GSx.Common.Parameters _parameters;

        /// <summary>
        /// Holds null until the first successful Read.
        /// </summary>
        object _currentObject = null;

        /// <summary>
        /// Created on the first Read and reset when Open builds a new root, so the model can be
        /// enumerated once per Open.
        /// </summary>
        System.Collections.IEnumerator _enumerator = null;

        GsxImportModelRoot _root;

        #endregion

        #region public properties

        /// <summary>
        /// Allows access to provider parameters.
        /// </summary>
        public RallaRia.EIC.Models.GSx.Common.Parameters Parameters {
            get { return _parameters; }
        }

        /// <summary>
        /// Stays null if Open returned early or was never called.
        /// </summary>
        public GsxImportModelRoot RootModelObjects {
            get { return _root; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the GuidanceReader class.
        /// </summary>
        /// <param name="parameters"></param>
        public GuidanceReader(Parameters parameters) {
            if (parameters == null) {
                throw new ArgumentNullException("parameters");
            }
            _parameters = parameters;
        }
        #endregion

        #region IReader Members

        /// <summary>
        /// Gets the GSx of the current entity that the reader is currently 
        /// pointing to.
        /// </summary>
        public RallaRia.EIC.Models.GSx.Import.CFFTEntity GetCFFTId {
            get { throw new NotSupportedException(); }
        }


        /// <summary>
        /// The name of the current property that the reader is
        /// currently pointing to.
        /// </summary>
        public string CurrentPropertyName {
            get { return null; }
        }

        /// <summary>
        /// The current entity that the reader is currently
        /// pointing to.
        /// </summary>
        public object CurrentEntity {
            get { return _currentObject; }
        }

        /// <summary>
        /// Reads one entity from the input stream.
        /// </summary>
        public bool Read() {
            // This returns false if Open has not built _root, either because Open returned early or was
            // never called.
            if (_enumerator == null) {
                if (_root == null) {
                    return false;
                }
                _enumerator = _root.GetEnumerator();
            }

            if (_enumerator.MoveNext()) {
                _currentObject = _enumerator.Current;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the Model.
        /// </summary>
        /// <returns></returns>
        public EicDataModelRoot ReadAll() {
            // Returns null when Open was skipped or returned early.
            return _root;
        }

        /// <summary>
        /// Opens the stream and reads its guidance data.
        /// </summary>
        /// <param name="stream"></param>
        public void Open(GSxStream stream) {
            if (stream == null) {
                throw new ArgumentNullException(Strings.InvalidArgument, "stream");
            }

            // When the RestrictGuidance parameter is "true" (in any case), Open returns before
            // creating the root. ReadAll then returns null, and Read returns false.
            if (Parameters["RestrictGuidance"] != null && string.Compare(Parameters["RestrictGuidance"].ToString(), "true", true, CultureInfo.InvariantCulture) == 0) {
                return;
            }

            // The root is created even when the file name matches neither kind, so an unrecognized
            // file gives an empty model.
            _root = new GsxImportModelRoot(stream.ProviderName, stream.ProviderID, stream.ProviderVersion);
            _enumerator = null;

            FileInfo file = new FileInfo(stream.FilePath);

            // The type of file is chosen only by its file name, ignoring case. Any other name,
            // such as CURVES.DAT, is read as nothing.
            if (Core.FileSystem.Current.FileExists(stream.FilePath) && String.Compare(file.Name, "ABLINES.DAT", true, CultureInfo.InvariantCulture) == 0) {
                ABLineReader ABLine = new ABLineReader(stream.FilePath);
                ABLine.ReadABLineData(_root);
            }

            if (Core.FileSystem.Current.FileExists(stream.FilePath) && String.Compare(file.Name, "CIRCLES.DAT", true, CultureInfo.InvariantCulture) == 0) {
                CircleTrackReader circle = new CircleTrackReader(stream.FilePath);
                circle.ReadCircleTrackData(_root);
            }
        }

        /// <summary>
        /// Close the reader and the underlying stream.
        /// </summary>
        public void Close() {
        }
        #endregion
    }
}
