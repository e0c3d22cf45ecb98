/*
 * Wraps a GSP stream as an export model. Callers assign the prescription model through Model, and
 * export writes one entity per prescription item through a GSPWriter. The stream reports no
 * associated files and does not allow delete or copy.
 */
using System;
using System.ComponentModel;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP
{
	public class GSPStream : GSxStream, IGSPStream, IGSxExportModel
	{
		#region Data
		
		private const string _modelCategory = "GSP Stream Model";

		public GSPStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features) :
			base(Models.GSx.Enums.TargetStreamType.GSP, hostID, cardPath, filePath, false, true, new Guid("E267750F-A412-48b4-8D03-13015F9728F2"), "Original GreenStar Prescription", new Version(1, 0, 0, 0), importCreator, exportCreator, features)
		{
		}
		
		/// <summary>
		/// Delete and copy are refused for this stream whatever its state.
		/// </summary>
		public override bool CanDelete {get{return(false);}}
		public override bool CanCopy {get{return(false);}}

		[Category(_modelCategory)]
		public GSxExportModelRoot Model
		{
			get{return (_model);}
			set { _model = value;}
		}
		
		private GSxExportModelRoot _model = null;
		#endregion
		
		public override void Release()
		{
			base.Release();
			_model = null;
		}
		
		/// <summary>
		/// Model must be assigned before export because the loop reads
		/// _model.PrescriptionCollection directly. With three items, the writer receives three
		/// start/end pairs in collection order.
		/// </summary>
		protected override void DoExport(Stream stream, bool merge, bool validate)
		{
			GSPWriter gspWriter = new GSPWriter(Parameters);

			try
			{
				gspWriter.Open(null);

				foreach (IBucketItem item in _model.PrescriptionCollection)
				{
					gspWriter.WriteEntityStart(item);
					gspWriter.WriteEntityEnd();
				}
			}
			finally
			{
				// Flush and Close run in finally, so the writer is closed even when opening it or
				// writing an entity throws.
				gspWriter.Flush();
				gspWriter.Close();
			}
		}

		protected override FileInfo[] GetAssociatedFiles()
		{
			// Returns an empty array rather than null, so callers that enumerate the result get no
			// entries.
			return new FileInfo[0];
		}

		/// <summary>
		/// Copies the base state first, then shares the export model reference with toCopy.
		/// </summary>
		protected static void Set(GSPStream toSet, GSPStream toCopy)
		{
			GSxStream.Set(toSet, toCopy);

			toSet._model = toCopy._model;
		}
	}
}
