/*
 * Wraps a GSD stream as an import model. The base GSx stream is set up for the GSD target type.
 * Each import builds a GSDReader, keeps the model and the CFFT entity that the reader yields, and
 * names the stream after that entity.
 */
using System;
using System.ComponentModel;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.ModelsImpl.Licensing;


namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
	public class GSDStream : GSxStream, IGSDStream, IGSxImportModel
	{
		#region Data
		
		private const string _modelCategory = "GSD Stream Model";
		public GSDStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features) :
			base(Models.GSx.Enums.TargetStreamType.GSD, hostID, cardPath, filePath, true, false, new Guid("C4D4C892-298A-4EC0-B5F3-E4607664F904"), "GreenStar FieldDoc Provider", new Version(1, 0, 0, 0), importCreator, exportCreator, features)
		{
		}
		
		[Category(_modelCategory), TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public GsxImportModelRoot Model
		{
			get{return (_model);}
		}

		public CFFTEntity GetCFFTId
		{
			get{return (_cfftEntity);}
		}
		private GsxImportModelRoot _model = null;
		private CFFTEntity _cfftEntity = null;
		
		#endregion
		
		public override void Release()
		{
			base.Release();
			_model = null;
		}
		
		protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
		{
			GSDReader gsdReader = new GSDReader(Parameters, "RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD");

			// The CFFT entity is taken from the same reader after ReadImportModel returns, so the
			// model and the entity come from one read.
			_model = base.ReadImportModel(gsdReader);
			_cfftEntity = gsdReader.GetCFFTId;

			this.SetCfftName(_cfftEntity);
		}

		/// <summary>
		/// Copies the base stream state first, then points toSet at the same model object as
		/// toCopy, so both streams share one model instead of holding separate copies.
		/// </summary>
		protected static void Set(GSDStream toSet, GSDStream toCopy)
		{
			GSxStream.Set (toSet, toCopy);

			toSet._model = toCopy._model;
		}
	}
}
