// Stand-in of the FODM host, for running the plug-in without the host: the outside writer that
// the plug-in's eicWriter hands every call to (ProgID eicSub2404.eicWriter). Publishing writes
// the summary as plain XML to OutputPath\<FilenameTemplate>.
using System;
using System.IO;
using System.Runtime.InteropServices;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace eicSub2404
{
  [ProgId("eicSub2404.eicWriter")]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class eicWriter : IfoPublisher, IfoSyncFODD
  {
    string _result = "";

    public IfoSyncFactory SyncFactory { get; set; }
    public string Language { get; set; } = "EN";
    public string Name { get { return "eicSub2404 writer (stand-in)"; } }
    public string Version { get { return "1.0"; } }
    public string Context { get; set; } = "";
    public IfoCallBack CallBack { get; set; }
    public ImpsUOMValue GridSize { get; } = new mpsUOMValue(0, MPS_UOM_Units.umsFEET, MPS_UOM_Units.MPS_UOM_NONE);
    public IfoProperty FilenameTemplate { get; } = new foProperty("FilenameTemplate", "File name", "Published.fsf");
    public IfoProperties Properties { get; } = new foProperties();
    public string OutputPath { get; set; } = "";
    /// <summary>The file the last publish wrote, as &lt;Result file="..."/&gt;.</summary>
    public string ResultXML { get { return _result; } }
    public IfoProperty AvailableChannels { get; } = new foProperty("AvailableChannels", "Channels", "");

    public bool Publish(IfoSummary3 oSummary, FODM_PublishMasks eMask = FODM_PublishMasks.afod_PublishAll, FODM_PublishFlags eFlags = 0)
    {
      string file = Path.Combine(OutputPath, FilenameTemplate.Value);
      oSummary.ExportFile(file, FODM_SummaryContents.SUM_AllData);
      _result = "<Result file=\"" + System.Security.SecurityElement.Escape(file) + "\"/>";
      return true;
    }

    public bool PublishResources(IfoSummary3 oResources, FODM_PublishFlags eFlags = 0) { return Publish(oResources); }
    public bool PublishRxs(IfoSummary3 oResources, FODM_PublishFlags eFlags = 0) { return Publish(oResources); }
    /// <summary>Nothing is written for a preview.</summary>
    public bool PreviewRxs(IfoSummary3 oResources, FODM_PublishFlags eFlags = 0) { return true; }

    public string BuildRxFilename(IfoSummary3 oSummary, string sDomainKey, string sTaskKey, FODM_RxTypes eRxType, string sResourceKey)
    {
      return sDomainKey + "_" + sTaskKey + "_" + sResourceKey + ".shp";
    }

    public bool ValidateRxFilename(string sFileName)
    {
      return !String.IsNullOrEmpty(sFileName) && sFileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }
  }
}
