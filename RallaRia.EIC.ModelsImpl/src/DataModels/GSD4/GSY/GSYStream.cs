/*
 * Registers a GSY file as an importable stream: the constructor passes a fixed stream type,
 * provider ID, name and version to GSxStream. DoImport runs a GSYReader through the base
 * ReadImportModel, keeps the resulting model, and stores the reader's CFFT entity for GetCFFTId
 * and SetCfftName. Release drops the model, and Set copies it between streams.
 */
using System;
using System.ComponentModel;
using System.IO;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;

//This is the GSY2.1 namespace.  This may change in the future versions of the file format.
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
    public class GSYStream : GSxStream, IGSYStream
    {
        #region Constants

        private const string _modelCategory = "GSY Stream Model";

        #endregion Constants

        #region Member Data

        private GsxImportModelRoot _model;
        private CFFTEntity _cfftEntity;
        #endregion Member Data

        #region Constructors

        public GSYStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.GSYv21Stream,
            hostID,
            cardPath,
            filePath,
            true,
            false,
            new Guid("60A360D0-45A9-4808-A762-021A6787DCED"),
            "GreenStar Yield Provider",
            new Version(1, 0, 0, 0),
            importCreator,
            exportCreator, features)
        {
        }

        #endregion Constructors

        #region Public Properties

        [Category(_modelCategory)]
        public GsxImportModelRoot Model
        {
            get
            {
                return this._model;
            }
        }

        public CFFTEntity GetCFFTId
        {
            get { return this._cfftEntity; }
        }

        #endregion Public Properties

        #region Public Methods

        public override void Release()
        {
            base.Release();

            this._model = null;
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
        {
            //This is the GSY 2.1 nameSpace.  This may change in the future versions of the file format.
            GSYReader reader = new GSYReader(this.Parameters, "RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY");
            // The reader's CFFT entity is read after ReadImportModel returns. It stays null if the
            // reader never got past opening the file.
            this._model = this.ReadImportModel(reader);
            this._cfftEntity = reader.GetCFFTId;
            SetCfftName(this._cfftEntity);
        }

        /// <summary>
        /// Copies the base stream state first and then shares the same model reference.
        /// </summary>
        protected static void Set(GSYStream toSet, GSYStream toCopy)
        {
            GSxStream.Set(toSet, toCopy);

            toSet._model = toCopy._model;
        }

        #endregion Protected Methods
    }
}
