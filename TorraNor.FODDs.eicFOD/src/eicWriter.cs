/*
 * Exposes a COM-creatable publisher that forwards every member to an inner publisher created by
 * ProgID at construction. The same inner object serves as IfoPublisher and, through a cast, as
 * IfoSyncFODD. State such as Language, Context, CallBack, OutputPath and SyncFactory is therefore
 * held by the inner object, not here. Two overloads route differently from their names: the
 * one-argument Publish goes to the inner PublishResources, and the two-argument PublishResources
 * goes to the inner three-argument Publish with the publish-all mask.
 */
namespace TorraNor.FODDs.eicFOD
{
  #region eicWriter
  using System;
  using System.Runtime.InteropServices;
  using TorraNor.COM.FODM;
  using TorraNor.COM.UOM;

  /// <summary>
  /// The fixed Guid and ProgId identify this class to COM clients, and AutoDispatch exposes it
  /// through late-bound IDispatch.
  /// </summary>
  [Serializable]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [Guid("A72D9C26-FF91-4c24-8CFB-29BCF86090BC")]
  [ProgId("eicFOD.eicWriter")]
  public class eicWriter: IfoPublisher, IfoSyncFODD, _eicWriter
  {
    #region Constructor
    /// <summary>
    /// If the returned object does not implement an interface, the as cast leaves the matching
    /// field null. Every member that uses that field then throws NullReferenceException on first
    /// use, not in this constructor.
    /// </summary>
    public eicWriter()
    {
      _publisher = Common.CreateObject("eicSub2404.eicWriter") as IfoPublisher;
      _sync = _publisher as IfoSyncFODD;
    }
    #endregion

    #region IfoSyncFODD Members
    /// <summary>
    /// Reads and writes go to the inner object's IfoSyncFODD view.
    /// </summary>
    public IfoSyncFactory SyncFactory
    {
      get
      {
        return _sync.SyncFactory;
      }
      set
      {
        _sync.SyncFactory = value;
      }
    }
    #endregion

    #region IfoObject Members
    public string Language
    {
      get
      {
        return _publisher.Language;
      }
      set
      {
        _publisher.Language = value;
      }
    }
    public string Name
    {
      get
      {
        return _publisher.Name;
      }
    }
    public string Version
    {
      get
      {
        return _publisher.Version;
      }
    }
    #endregion
    #region IfoCallBackSource Members
    public string Context 
    { 
      get
      {
        return _publisher.Context;
      }
      set
      {
        _publisher.Context = value;
      }
    }
    public IfoCallBack CallBack
    {
      get
      {
        return _publisher.CallBack;
      }
      set
      {
        _publisher.CallBack = value;
      }
    }
    #endregion

    #region IfoPublisher Members
    public ImpsUOMValue GridSize
    {
      get
      {
        return _publisher.GridSize;
      }
    }
    public IfoProperty FilenameTemplate
    {
      get
      {
        return _publisher.FilenameTemplate;
      }
    }
    public IfoProperties Properties
    {
      get
      {
        return _publisher.Properties;
      }
    }
    public string OutputPath
    {
      get
      {
        return _publisher.OutputPath;
      }
      set
      {
        _publisher.OutputPath = value;
      }
    }
    public string ResultXML
    {
      get
      {
        return _publisher.ResultXML;
      }
    }
    #endregion
    /// <summary>
    /// Sends the summary to the inner PublishResources, not to the inner one-argument Publish.
    /// </summary>
    public bool Publish(IfoSummary3 oSummary)
    {
      return PublishResources(oSummary);
    }
    /// <summary>
    /// The mask is passed straight through to the inner publisher.
    /// </summary>
    public bool Publish(IfoSummary3 oSummary, FODM_PublishMasks eMask)
    {
      return _publisher.Publish(oSummary, eMask);
    }
    public bool Publish(IfoSummary3 oSummary, FODM_PublishMasks eMask, FODM_PublishFlags eFlags)
    {
      return _publisher.Publish(oSummary, eMask, eFlags);
    }
    public bool PublishResources(IfoSummary3 oResources)
    {
      return _publisher.PublishResources(oResources);
    }
    /// <summary>
    /// Goes back through this class's three-argument Publish with afod_PublishAll, so it reaches
    /// the inner Publish rather than the inner PublishResources.
    /// </summary>
    public bool PublishResources(IfoSummary3 oResources, FODM_PublishFlags eFlags)
    {
      return Publish(oResources, FODM_PublishMasks.afod_PublishAll, eFlags);
    }
    public bool PublishRxs(IfoSummary3 oResources)
    {
      return _publisher.PublishRxs(oResources);
    }
    public bool PublishRxs(IfoSummary3 oResources, FODM_PublishFlags eFlags)
    {
      return _publisher.PublishRxs(oResources, eFlags);
    }
    public bool PreviewRxs(IfoSummary3 oResources)
    {
      return _publisher.PreviewRxs(oResources);
    }
    public bool PreviewRxs(IfoSummary3 oResources, FODM_PublishFlags eFlags)
    {
      return _publisher.PreviewRxs(oResources, eFlags);
    }
    public string BuildRxFilename(IfoSummary3 oSummary, string sDomainKey, string sTaskKey, FODM_RxTypes eRxType, string sResourceKey)
    {
      return _publisher.BuildRxFilename(oSummary, sDomainKey, sTaskKey, eRxType, sResourceKey);
    }
    public bool ValidateRxFilename(string sFileName)
    {
      return _publisher.ValidateRxFilename(sFileName);
    }
    public IfoProperty AvailableChannels 
    { 
      get
      {
        return _publisher.AvailableChannels;
      } 
    }

    /// <summary>
    /// Inner publisher that every member here forwards to; it is set once in the constructor.
    /// </summary>
    private IfoPublisher _publisher = null;
    /// <summary>
    /// The same inner object viewed as IfoSyncFODD; only SyncFactory uses it.
    /// </summary>
    private IfoSyncFODD _sync = null;
  }
  #endregion
  
}
