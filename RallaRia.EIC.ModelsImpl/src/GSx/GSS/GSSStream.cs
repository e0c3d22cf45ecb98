using System;
using System.ComponentModel;
using System.IO;
using RallaRia.EIC.Models.CardFramework.Authorization;

using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Tools.Util.Delegates;


namespace RallaRia.EIC.ModelsImpl.GSx.GSS
{
    /// <summary>
    /// The class is the model for any GreenStar sheet file
    /// </summary>
    public class GSSStream : GSxStream, IGSSStream
    {
        #region "Properties"

        /// <summary>
        /// This is the model for a GreenStar sheet File
        /// </summary>
        [Category(MODEL_CATEGORY)]
        public GSxExportModelRoot Model 
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        /// <summary>
        /// This flag indicates whether or not the DataStream can be deleted.
        /// This means that GSS stream cannot be deleted.
        /// </summary>
        public override bool CanDelete 
        {
            get
            {
                return false;                
            }
        }

        #endregion

        /// <summary>
        /// Creates a new instance of GSSStream.        
        /// </summary>
        /// <param name="hostID">The id of the model host</param>
        /// <param name="cardPath">The card path for the given model host</param>
        /// <param name="filePath">The full file path</param>
        /// <param name="importCreator">The import file stream creator of data manager</param>
        /// <param name="exportCreator">The export file stream creator of data manager</param>
        /// <param name="features">The licensed features that are available
        /// to the user.</param>
        public GSSStream(System.Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.GSS, hostID, cardPath, filePath, false, true, new Guid("D398774C-EC77-4778-8CEE-E9B4E9F351FA"), "Original GreenStar", new Version(1, 0, 0, 0), importCreator, exportCreator, features)            
        {
        }   
        
        #region Private

        private const string MODEL_CATEGORY = "GSS Stream Model";

        private GSxExportModelRoot model;

        #endregion

        /// <summary>
        /// This function releases the resources allocated by the instance of this class.
        /// </summary>
        public override void Release()
        {
            // Call base implementation
            base.Release();

            model = null;
        }

        /// <summary>
        /// Writes one start/end entity pair per object from the model; a null model throws before
        /// anything is written, but the writer is still flushed and closed.
        /// </summary>
        protected override void DoExport(Stream stream, bool merge, bool validate)
        {
            GSSWriter writer = new GSSWriter(this.Parameters);
            try
            {
                // The writer is opened with no target; the passed stream is not used here, so
                // output goes wherever the parameters from SetParameters direct it.
                writer.Open(null);

                IBucketItem[] objects = model.AllObjects();
                for (int i = 0; i < objects.Length; i++)
                {
                    IBucketItem obj = objects[i];
                    writer.WriteEntityStart(obj);
                    writer.WriteEntityEnd();
                }
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// A sheet stream has no side files to carry along.
        /// </summary>
        protected override FileInfo[] GetAssociatedFiles()
        {
            return new FileInfo[0];
        }

        /// <summary>
        /// Copies base state first, then shares the same model instance rather than cloning it.
        /// </summary>
        protected static void Set(GSSStream toSet, GSSStream toCopy)
        {
            GSxStream.Set(toSet, toCopy);
            toSet.model = toCopy.model;

        }

        /// <summary>
        /// These entries are added before the base call, so the base sees them in the collection it
        /// receives.
        /// </summary>
        protected override void SetParameters(System.Collections.Specialized.NameValueCollection properties)
        {
            properties.Add("LoggingFileName", "GSSExportLogging.txt");
            // The folder name is appended directly, so CardPath is expected to end with a
            // separator already.
            properties.Add("CardPath", this.CardPath + @"pfdoc");
            properties.Add("CardFormat", "MultiClient");
            properties.Add("TextLogging", "false");
            properties.Add("XmlLogging", "false");
            properties.Add("DebugLogging", "false");            
            
            base.SetParameters(properties);
        }
    }
}
