/*
 * Provides the GSB boundary import stream on top of the shared GSxStream base. The constructor
 * passes a fixed provider identity and the GSB stream type to the base. Each import builds a
 * GSBReader from the base Parameters, reads the import model through the base ReadImportModel and
 * then takes the CFFT entity from that same reader. The model and CFFT entity stay in fields until
 * Release clears the model.
 */
using System;
using System.IO;
using System.ComponentModel;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    public class GSBStream :
        GSxStream, IGSBStream
    {
        /// <summary>
        /// Shared by the Category attribute on Model so the property grid groups it under one
        /// heading.
        /// </summary>
        private const string _modelCategory = "GSB Stream Model";
        private GsxImportModelRoot _model;
        private CFFTEntity _cfftEntity;

        /// <summary>
        /// Only the host, paths, stream creators and licensed features vary per instance; stream
        /// type, the two flags, provider Guid, name and version are fixed here.
        /// </summary>
        public GSBStream(
            Guid hostID,
            string cardPath,
            string filePath,
            FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator,
            LicensedFeatures features)
            :
            base(TargetStreamType.GSB, 
                    hostID, 
                    cardPath, 
                    filePath, 
                    true, 
                    false, 
                    new Guid("B38AC558-12AB-521A-CB88-8930AB5536C8"), 
                    "GreenStar Boundary Provider", 
                    new Version("1.0.0.0"), 
                    importCreator, 
                    exportCreator, 
                    features)
        {
        }

        #region Properties

        [Category(_modelCategory)]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public GsxImportModelRoot Model
        {
            get
            {
                return _model;
            }
        }

        public CFFTEntity GetCFFTId
        {
            get
            {
                return _cfftEntity;
            }
        }

        #endregion

        #region Public Methods

        public override void Release()
        {
            base.Release();
            // Runs after the base release and drops the model reference, so Model returns null
            // until the next import.
            _model = null;
        }
        #endregion

        #region Protected Methods

        protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
        {
            GSBReader reader = new GSBReader(Parameters, "RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB");
            // The reader must do its read before GetCFFTId is taken from it on the next line.
            _model = ReadImportModel(reader);
            _cfftEntity = reader.GetCFFTId;
            SetCfftName(_cfftEntity);
        }

        /// <summary>
        /// Copies base state through GSxStream.Set, then shares the same model reference rather
        /// than a copy.
        /// </summary>
        protected static void Set(GSBStream toSet, GSBStream toCopy)
        {
            GSxStream.Set(toSet, toCopy);
            toSet._model = toCopy._model;
        }
        #endregion
    }
}
