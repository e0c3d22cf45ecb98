using System;
using System.IO;
using System.ComponentModel;

using RallaRia.EIC.Tools;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Tools.Util.Delegates;


namespace RallaRia.EIC.ModelsImpl.GSx.Guidance
{
    /// <summary>
    /// GuidanceStream is the StreamModel consturct for the guidance provider
    /// </summary>
    public class GuidanceStream : GSxStream, IGuidanceStream
    {
        #region Const
        private const string GuidanceStreamModelCategory = "GSB Stream Model";
        #endregion

        #region Fields
        private GsxImportModelRoot _model = null;
        #endregion

        #region Constructor
        /// <summary>
        /// The two flags passed here are the reverse of those the prescription export stream uses,
        /// and the guid identifies this provider.
        /// </summary>
        public GuidanceStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator,LicensedFeatures features)
            : base(TargetStreamType.GuidanceStream,
                    hostID,
                    cardPath,
                    filePath,
                    true,
                    false,
                    new Guid("00604D42-F173-4ee8-A3F4-7693C64ADE4A"),
                    "GreenStar Guidance Provider",
                    new Version(1, 0, 0, 0),
                    importCreator, 
                    exportCreator,features)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The name of the stream. Makes GSB CURVES.DAT more user friendly.
        /// </summary>
        public override string Alias
        {
            get
            {
                string fileName = this.Name;

                // Only the exact upper-case names get an alias; any other name is shown as is.
                switch (fileName)
                {
                    case "CURVES":
                        return ModelsImpl.CurveTracksAlias;
                    case "ABLINES":
                        return ModelsImpl.ABLinesAlias;
                    // This case returns the null name unchanged.
                    case null:
                        return this.Name;
                    case "CIRCLES":
                        return ModelsImpl.CircleTracksAlias;
                    default:
                        return this.Name;
                }
            }
        }

        //Model data for GSB
        [Category(GuidanceStreamModelCategory)]
        public GsxImportModelRoot Model { get { return _model; } }

        /// <summary>
        /// Not supported method in the guidance stream.
        /// </summary>
        public CFFTEntity GetCFFTId
        {
            get { throw new NotSupportedException(); }
        }
        #endregion

        #region Methods
        public override void Release()
        {
            base.Release();
            _model = null;
        }

        /// <summary>
        /// Imports the guidance information from the provider to the current data structure.
        /// </summary>
        /// <param name="merge"></param>
        /// <param name="validate"></param>
        protected override void DoImport(System.IO.Stream stream, bool merge, bool validate, bool isInternal)
        {
            // A new reader is made on every import, and the model is replaced rather than merged
            // whatever merge says; a restricted import leaves it null.
            _model = ReadImportModel(new GuidanceReader(this.Parameters));
        }

        protected static void Set(GuidanceStream toSet, GuidanceStream toCopy)
        {
            GSxStream.Set(toSet, toCopy);

            // The copy shares the same model instance; it does not clone it.
            toSet._model = toCopy._model;
        }
        #endregion
    }
}
