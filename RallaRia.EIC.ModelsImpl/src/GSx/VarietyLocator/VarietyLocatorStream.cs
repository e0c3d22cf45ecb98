namespace RallaRia.EIC.ModelsImpl.GSx.VarietyLocator
{
    using System;
    using System.ComponentModel;
    using RallaRia.EIC.Models.GSx;
    using RallaRia.EIC.Models.GSx.Export;
    using RallaRia.EIC.Models.GSx.Enums;
    using RallaRia.EIC.ModelsImpl.GSx.Export;
    using RallaRia.EIC.Tools.Util.Delegates;
    using System.IO;
    using RallaRia.EIC.Models.GSx.Common;

    /// <summary>
    /// Write-only stream: the base call passes canImport false and canExport true, so it only
    /// exports variety locator records built from Model.
    /// </summary>
    public class VarietyLocatorStream : GSxStream, IVarietyLocatorStream
    {
        private const string CategoryName = "Variety Locator Stream Model";
        private GSxExportModelRoot model;

        /// <summary>
        /// Constructor for VarietyLocatorStream based on 6 passed parameters
        /// </summary>
        /// <param name="hostID">Our assigned application ID</param>
        /// <param name="cardPath">Path to the location of the card containing TLG files</param>
        /// <param name="filePath">Path to a TLG file on that card that defines our stream</param>
        /// <param name="importCreator">Delegate for creating an input stream on import</param>
        /// <param name="exportCreator">Delegate for creating an output steam for export</param>
        /// <param name="features">Enable/Disable Licensed Features</param>
        public VarietyLocatorStream(System.Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            :base(TargetStreamType.VarietyLocator, hostID, cardPath, filePath, false, true, new System.Guid("90D3858F-F3B2-4f56-8C71-3EBD992B852B"), "Original GreenStar Variety Locator", new Version(1,0,0,0), importCreator, exportCreator, features)
        {
        }

        /// <summary>
        /// All variety locator streams are read-only
        /// </summary>
        public override bool CanDelete
        {
            // Overrides the base class, which lets GSx streams be deleted.
            get { return false; }
        }

        /// <summary>
        /// Our export model
        /// </summary>
        [Category(CategoryName)]
        public GSxExportModelRoot Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// Releases references to any unmanaged resources and perform 
        /// any other cleanup operations before the object is garbage collected.
        /// </summary>
        public override void Release()
        {
            base.Release();
            // Model stays null after release, so a later export would fail when it reads
            // VarietyLocatorCollection.
            model = null;
        }

        /// <summary>
        /// Our default exported set of files from this stream
        /// </summary>
        protected override FileInfo[] GetAssociatedFiles()
        {
            // Exports from this stream come with no default set of files.
            return new FileInfo[] { };
        }

        /// <summary>
        /// Save our created model to the specified stream as a TLG file
        /// </summary>
        protected override void DoExport(Stream stream, bool merge, bool validate)
        {
            // The writer is configured only from Parameters; the stream argument is not used here.
            VarietyLocatorWriter writer = new VarietyLocatorWriter(Parameters);
            try
            {
                // Open gets null, not the target stream, so the writer has to find its output
                // location through Parameters, which hold CardPath.
                writer.Open(null);
                foreach (IBucketItem staticInfo in model.VarietyLocatorCollection)
                {
                    // Each bucket item is written as one entity, with a start and an end and
                    // nothing in between.
                    writer.WriteEntityStart(staticInfo);
                    writer.WriteEntityEnd();
                }

            }
            finally
            {
                // Flush and Close run even if a write throws, so records written so far are pushed
                // out before the exception goes on.
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Used to set our whole streams information
        /// </summary>
        protected static void Set(VarietyLocatorStream toSet, VarietyLocatorStream toCopy)
        {
            GSxStream.Set(toSet, toCopy);
            // Only the reference is copied, so both streams share one export model.
            toSet.model = toCopy.model;
        }
    }
}
