/*
 * Exposes variety locator data as a stream type: DoExport writes each item of Model's
 * VarietyLocatorCollection through a VarietyLocatorWriter. The stream reports no associated files
 * and refuses delete and copy. Model must be assigned before an export.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.ModelsImpl.Licensing;


namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.VarietyLocator {
    public class VarietyLocatorStream : GSxStream , IVarietyLocatorStream {

        private const string _modelCategory = "Variety Locator Stream Model";

        private RallaRia.EIC.Models.GSx.Export.GSxExportModelRoot _model;


        public VarietyLocatorStream(Guid hostID, string cardPath, string filePath,
           FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(
            TargetStreamType.GSxVarietyLocatorModel,
            hostID,
            cardPath,
            filePath,
            false,
            true,
            new Guid("90D3858F-F3B2-4f56-8C71-3EBD992B852B"),
            "Original GreenStar Variety Locator",
            new Version(1, 0, 0, 0),
             importCreator,
             exportCreator,
             features) {
        }


        [Category(_modelCategory)]
        public GSxExportModelRoot Model {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// Both CanDelete and CanCopy are fixed at false for this stream type.
        /// </summary>
        public override bool CanDelete {
            get {
                return false;
            }
        }

        public override bool CanCopy {
            get {
                return false;
            }
        }

        public override void Release() {
            base.Release();
            this._model = null;
        }

        /// <summary>
        /// Ignores its stream and flags; a null Model throws NullReferenceException inside the try,
        /// so the writer is still flushed and closed.
        /// </summary>
        protected override void DoExport(Stream stream, bool merge, bool validate) {
            VarietyLocatorWriter writer = new VarietyLocatorWriter(Parameters);
            try {
                writer.Open(null);

                foreach (IBucketItem VL in Model.VarietyLocatorCollection) {

                    // Each item gets a start and an immediate end, with nothing written between
                    // them.
                    writer.WriteEntityStart(VL);
                    writer.WriteEntityEnd();
                }
            } finally {

                // Runs even when a write throws, so the writer is flushed and closed on every path
                // out.
                writer.Flush();
                writer.Close();
            }
        }

        protected override System.IO.FileInfo[] GetAssociatedFiles() {
            return new FileInfo[0];
        }

        /// <summary>
        /// Copies base state, then shares toCopy's model reference.
        /// </summary>
        protected static void Set(VarietyLocatorStream toSet, VarietyLocatorStream toCopy) {
            GSxStream.Set(toSet, toCopy);
            toSet._model = toCopy._model;
        }
    }

}
