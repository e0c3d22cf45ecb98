using System;
using System.IO;
using System.ComponentModel;

using RallaRia.EIC.Tools;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Tools.Util.Delegates;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Export;

namespace RallaRia.EIC.ModelsImpl.GSx.GSP
{
	/// <summary>
	/// Holds model data for original GreenStar GSP schema
	/// </summary>
	public class GSPStream : GSxStream, IGSPStream
	{
		#region Const
        private const string GSPStreamModelCategory = "GSP Stream Model";
		#endregion

		#region Fields
        private GSxExportModelRoot _model;
		#endregion

		#region Constructors
        public GSPStream(
            Guid hostID,
            string cardPath,
            string filePath,
            FileStreamCreator importCreator,
            ExportFileStreamCreator exportCreator,
            LicensedFeatures features)
            : base(TargetStreamType.GSPStream,
                    hostID,
                    cardPath,
                    filePath,
                    false,
                    true,
                    new Guid("E267750F-A412-48b4-8D03-13015F9728F2"),
                    "Original GreenStar Prescription",
                    new Version(1, 0, 0, 0),
                    importCreator,
                    exportCreator,
                    features)
        {
        }

		#endregion

		#region Properties
        /// <summary>
        /// This is only an Export service so it cannot be read back in the supported reader to stream.
        /// </summary>
        public override bool CanDelete { get { return false; } }

        //Model data for GSP
        [Category(GSPStreamModelCategory)]
        public GSxExportModelRoot Model { get { return _model; } set { _model = value; } }
        #endregion

		#region Methods
        public override void Release()
        {
            base.Release();
            _model = null;
        }

        /// <summary>
        /// Exports the current user data contained in the specified provider to the specified file stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="merge"></param>
        /// <param name="validate"></param>
        protected override void DoExport(System.IO.Stream stream, bool merge, bool validate)
        {
            // The writer is opened with no stream; whatever it writes goes through Parameters, and
            // the stream argument is ignored.
            GSPWriter writer = new GSPWriter(Parameters);

            try
            {
                writer.Open(null);

                // This throws a NullReferenceException if Model was never set, and the finally
                // block still flushes and closes the writer.
                foreach (IBucketItem item in _model.PrescriptionCollection)
                {
                    // Each prescription is written as a start that is closed at once, with no
                    // nested content.
                    writer.WriteEntityStart(item);
                    writer.WriteEntityEnd();
                }
            }
            finally
            {
                // The flush runs before the close so that buffered output is written even when the
                // loop fails.
                writer.Flush();
                writer.Close();
            }
        }
		#endregion

        #region Other Methods
        
        protected override FileInfo[] GetAssociatedFiles()
        {
            // The export writes no side files, so an empty array is returned rather than null.
            return new FileInfo[0];
        }

        protected static void Set(GSPStream toSet, GSPStream toCopy)
        {
            GSxStream.Set(toSet, toCopy);

            // Only the reference is copied, so both streams share one export model.
            toSet._model = toCopy._model;
        }
        #endregion
	}
}
