/*
 * Imports a file as a GSx stream. The constructor hands fixed identity values and the file
 * creators to the base class. DoImport builds a GSBReader from Parameters, reads the import model
 * through ReadImportModel, then keeps the reader's CFFT entity and passes it to SetCCFTName. Model
 * and GetCFFTId expose those two results.
 */
using System;
using System.ComponentModel;
using System.IO;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.Tools.Util.Delegates;

namespace RallaRia.EIC.ModelsImpl.GSx.GSB
{
  public class GSBStream : GSxStream, IGSBStream
  {
    private const string CATEGORY_MODEL = "GSB Stream Model";
    private GsxImportModelRoot model;
    private CFFTEntity tipID;

    public GSBStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator,
                     LicensedFeatures features)
      : base(TargetStreamType.Unknown, hostID, cardPath, filePath, true, false,
             new Guid("B38AC558-12AB-521A-CB88-8930AB5536C8"),
             "GreenStar Boundary Provider", new Version(1, 0, 0, 0), importCreator, exportCreator, features)
    {}

    #region Properties

    [Category(CATEGORY_MODEL)]
    [TypeConverter(typeof (ExpandableObjectWithoutDisplayConverter))]
    public GsxImportModelRoot Model
    {
      get { return model; }
    }

    public CFFTEntity GetCFFTId
    {
      get { return tipID; }
    }

    #endregion Properties

    #region Methods

    #region Public

    public override void Release()
    {
      base.Release();
      // After Release, Model returns null while GetCFFTId still returns the last entity.
      this.model = null;
    }

    #endregion Public

    #region Protected

    protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
    {
      GSBReader reader = new GSBReader(Parameters, "RallaRia.EIC.ModelsImpl.GSx.GSB");

      this.model = ReadImportModel(reader);
      // Taken from the same reader after ReadImportModel has used it.
      tipID = reader.GetCFFTId;

      SetCCFTName(tipID);
    }

    #endregion Protected

    #region Static

    protected static void Set(GSBStream toSet, GSBStream toCopy)
    {
      GSxStream.Set(toSet, toCopy);

      // The model reference is shared, not cloned, and tipID on toSet is left unchanged.
      toSet.model = toCopy.model;
    }

    #endregion Static

    #endregion Methods
  }
}
