using System;
using System.IO;
using System.Collections;

using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.ModelsImpl.GSx.Guidance
{
    /// <summary>
    /// Impletementation details for GuidanceFileReader
    /// </summary>
    public class GuidanceReader : MarshalByRefObject, IReader
    {
        #region Fields
        // the current object for the call to "CurrentEntityType" and "CurrentEntityInstance"
        private Object _currentEntity;

        // Enumerator for the items in the file
        private IEnumerator _enumerator;
        private GsxImportModelRoot _rootModel;
        private Parameters _parameters;
        #endregion

        #region Constructor
        public GuidanceReader(Parameters parameters)
        {
            if (parameters == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("parameters"));
            }

            _parameters = parameters;
        }
        #endregion

        #region Properties


        public Parameters Parameters
        {
            get { return _parameters; }
        }

        public GsxImportModelRoot RootModelObjects
        {
            get { return _rootModel; }
        }
        #region IReader Properties
        public CFFTEntity GetCFFTId
        {
            get { throw new NotSupportedException(); }
        }

        public String CurrentPropertyName
        {
            get { return null; }
        }

        public Object CurrentEntity
        {
            get { return _currentEntity; }
        }

        #endregion
        #endregion

        #region Methods

        #region IReader Methods
        public bool Read()
        {
            // Make the enumerator if we need to
            if (_enumerator == null)
            {
                // This is null when Open returned early or was never called, and then there is
                // nothing to read.
                if (_rootModel == null)
                {
                    return false;
                }
                _enumerator = _rootModel.GetEnumerator();
            }

            // Move the enumerator
            if (_enumerator.MoveNext())
            {
                _currentEntity = _enumerator.Current;
                return true;
            }

            return false;
        }

        public EicDataModelRoot ReadAll()
        {
            return _rootModel;
        }

        public void Open(GSxStream stream)
        {
            if (stream == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(ModelsImpl.InvalidArgument, "stream"));
            }

            // The check compares case-insensitively, so "TRUE" or "True" also skips the import and
            // leaves the root model null.
            if (_parameters["RestrictGuidance"] != null && string.Compare(_parameters["RestrictGuidance"].ToString(), "true", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                // Bug 7818 - If the RestrictGuidance paramater is set to true, the guidance lines are being written
                //            to the exchange.  They should not be.  You can set this environment parameter to "True"
                //            to indicate that they should not be.  You can then transfer guidance lines
                //            using the usb memory device (user media directory).
                return;
            }

            // A new root is made before the file check, so a missing or unrecognised file gives an
            // empty model and not null.
            _rootModel = new GsxImportModelRoot(stream.ProviderName,
                                                stream.ProviderID,
                                                stream.ProviderVersion);
            System.IO.FileInfo guidanceFile = new System.IO.FileInfo(stream.FilePath);

            if (System.IO.File.Exists(stream.FilePath))
            {
                // The reader is chosen by file name alone, without case; any other name,
                // CURVES.DAT included, adds nothing.
                if (string.Compare(guidanceFile.Name, "ABLINES.DAT", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    //read the ab lines importer and fill the import model with ablines
                    ABLineReader abLineReader = new ABLineReader(stream.FilePath);
                    abLineReader.ReadABLineData(_rootModel);
                }
                else if (string.Compare(guidanceFile.Name, "CIRCLES.DAT", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    //read the circle tracks importer and fill the import model with circle tracks
                    CircleTrackReader circleTrackReader = new CircleTrackReader(stream.FilePath);
                    circleTrackReader.ReadCircleTrackData(_rootModel);
                }
            }
        }

        /// <summary>
        /// The entry readers already close their own files, so there is nothing left to release
        /// here.
        /// </summary>
        public void Close()
        {
        }
        #endregion
        #endregion
    }
}
