/*
 * Defines a stream for the GSS target type that holds an export model root and writes it out. The
 * constructor adds default logging parameters. On export, a GSSWriter built from those parameters
 * is opened, and each object from the model's AllObjects gets an entity start and end. The writer
 * is flushed and closed in a finally block. The stream cannot be deleted or copied, and it reports
 * no associated files.
 */
using System;
using System.IO;
using ExportImport=RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.ModelsImpl.Licensing;



namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSS
{
  public class GSSStream : GSxStream, IGSSStream
  {
    private const string _modelCategory = "GSS Stream Model";
    private Models.GSx.Export.GSxExportModelRoot _model = null;

    public GSSStream(
        System.Guid hostID, 
        string cardPath, 
        string filePath,
        FileStreamCreator importCreator, 
        ExportFileStreamCreator exportCreator, 
        LicensedFeatures features 
    ) : base(
      TargetStreamType.Gss, 
      hostID, 
      cardPath, 
      filePath, 
      false, 
      true, 
      new Guid("D398774C-EC77-4778-8CEE-E9B4E9F351FA"), 
      "Original GreenStar", 
      new Version(1, 0, 0, 0), 
      importCreator,
      exportCreator,
      features
    )
    {
      // These defaults go into Parameters, which DoExport passes to the GSSWriter.
      this.AddParameter("LoggingFileName", "GSSExportLogging.txt");
      this.AddParameter("TextLogging", "false");
      this.AddParameter("XmlLogging", "false");
      this.AddParameter("DebugLogging", "false");
    }

    #region Properties
    [System.ComponentModel.Category( _modelCategory )]
    public ExportImport.GSxExportModelRoot Model
    {
      get { return _model; }
      set { _model = value; }
    }

    public override bool CanDelete
    {
      get
      {
        return false;
      }
    }

    public override bool CanCopy
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region Release Methods
    public override void Release()
    {
      base.Release();
      // After release, Model must be set again before DoExport, which reads _model without a null
      // check.
      _model = null;
    }
    #endregion

    #region Export Methods
    protected override void DoExport( Stream stream, bool merge, bool validate )
    {
        GSSWriter     writer = new GSSWriter( Parameters );
        
        try
        {
            writer.Open( null );

            // Each item is written as a start/end pair with nothing written between the two calls.
            foreach( ExportImport.IBucketItem item in _model.AllObjects() )
            {
                writer.WriteEntityStart( item );
                writer.WriteEntityEnd();
            }
        }
        finally
        {
            // Because this runs in finally, the writer is flushed and closed even if Open or a
            // write throws.
            writer.Flush();
            writer.Close();
        }
    }

    protected override System.IO.FileInfo[] GetAssociatedFiles()
    {
      return new System.IO.FileInfo[0];
    }
    #endregion

    #region ICopyAndRelease Members
    /// <summary>
    /// Copies the base stream state first, then gives toSet the same model value as toCopy.
    /// </summary>
    protected static void Set( GSSStream toSet, GSSStream toCopy )
    {
      GSxStream.Set( toSet, toCopy );
      toSet._model = toCopy._model;
    }
    #endregion
  }
}
