// Stand-in of the FODM host, for running the plug-in without the host: the host's COM
// interfaces, with only the members that the plug-in and the GS2 programs call.
// Collections count from 1, as the host's do.
using System;
using System.Collections.Generic;
using TorraNor.COM.UOM;

namespace TorraNor.COM.FODM
{
  /// <summary>A keyed collection: items by 1-based position or by key (null when absent).</summary>
  public interface IfoCollection<T> : IEnumerable<T>
  {
    int Count { get; }
    T this[int index] { get; }
    T this[string key] { get; }
  }

  public interface IfoCallBack
  {
    void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax);
    bool Progress(double dValue);
    void EndProgress();
  }

  public interface IfoFODD
  {
    string Name { get; }
    string Version { get; }
    string Language { get; set; }
    bool MultiSelect { get; }
    bool CanSelectProducts { get; }
    bool CanSetSensors { get; }
    bool CanAdvanced { get; }
    bool CanSummarize { get; }
    string Context { get; set; }
    string SyncName { get; }
    bool LoadDeviceProperties(IfoDeviceLoader loader);
    bool ValidateFolder(IfoDeviceLoader loader, string folder, IfoCallBack callback);
    bool ReadFiles(IfoSummaryLoader loader, IfoFiles files, IfoCallBack callback);
    bool ShowAdvanced();
    bool ShowSummary();
  }

  public interface IfoFile
  {
    string Key { get; }
    string FullPath { get; }
    string Folder { get; }
    string Name { get; }
    string Extension { get; }
    string ProjectionCode { get; }
    IfoProperties Properties { get; }
    bool Selected { get; set; }
    object Tag { get; set; }
  }

  public interface IfoFiles : IfoCollection<IfoFile>
  {
    void Add(IfoFile file);
    IfoFile Create(string key, string fullPath, bool selected, bool cartesian, string projectionCode);
  }

  public interface IfoDevice
  {
    IfoFiles Files { get; }
  }

  public interface IfoDeviceLoader
  {
    IfoDevice Device { get; }
    void AddDeviceProperty(string key, string name, string value);
    void AddFilesProperty(string key, string name, int width, FODM_ColumnAlignments alignment, bool visible);
  }

  public interface IfoProperty
  {
    string Key { get; }
    string Name { get; }
    string Value { get; set; }
  }

  public interface IfoProperties : IfoCollection<IfoProperty>
  {
    IfoProperty Create(string key, string name, string value);
    void Add(IfoProperty property);
  }

  public interface IfoObject
  {
    string Language { get; set; }
    string Name { get; }
    string Version { get; }
  }

  public interface IfoCallBackSource
  {
    string Context { get; set; }
    IfoCallBack CallBack { get; set; }
  }

  public interface IfoPublisher : IfoObject, IfoCallBackSource
  {
    ImpsUOMValue GridSize { get; }
    IfoProperty FilenameTemplate { get; }
    IfoProperties Properties { get; }
    string OutputPath { get; set; }
    string ResultXML { get; }
    IfoProperty AvailableChannels { get; }
    bool Publish(IfoSummary3 oSummary, FODM_PublishMasks eMask = FODM_PublishMasks.afod_PublishAll, FODM_PublishFlags eFlags = 0);
    bool PublishResources(IfoSummary3 oResources, FODM_PublishFlags eFlags = 0);
    bool PublishRxs(IfoSummary3 oResources, FODM_PublishFlags eFlags = 0);
    bool PreviewRxs(IfoSummary3 oResources, FODM_PublishFlags eFlags = 0);
    string BuildRxFilename(IfoSummary3 oSummary, string sDomainKey, string sTaskKey, FODM_RxTypes eRxType, string sResourceKey);
    bool ValidateRxFilename(string sFileName);
  }

  public interface IfoSyncFactory
  {
  }

  public interface IfoSyncFODD
  {
    IfoSyncFactory SyncFactory { get; set; }
  }

  public interface IfoDomain
  {
    string Key { get; }
    string Name { get; }
    FODM_DomainTypes DomainType { get; }
    IfoDomain Parent { get; }
    string GUID { get; set; }
    string BoundaryWKT { get; set; }
    ImpsUOMValue ReportedArea { get; }
  }

  public interface IfoDomains : IfoCollection<IfoDomain>
  {
  }

  public interface IfoTask
  {
    string Key { get; }
    string GUID { get; set; }
  }

  public interface IfoCrop
  {
    string Key { get; }
    IfoProperties Properties { get; }
  }

  public interface IfoOperator
  {
    string Key { get; }
    string Name { get; }
    string GUID { get; set; }
    IfoProperties Properties { get; }
  }

  public interface IfoMixElement
  {
    IfoProduct Product { get; }
    ImpsUOMValue Quantity { get; }
  }

  public interface IfoMixElements : IfoCollection<IfoMixElement>
  {
    IfoMixElement Create(IfoProduct product, ImpsUOMValue quantity);
    IfoMixElement Carrier { get; set; }
    ImpsUOMValue MixQuantity { get; }
  }

  public interface IfoProduct
  {
    string Key { get; }
    string GUID { get; set; }
    FODM_ProductTypes ProductType { get; }
    string SubType { get; set; }
    ImpsUOM AppUOM { get; }
    IfoMixElements MixElements { get; }
    void AssignUnits(ImpsUOM uom1, ImpsUOMValue value1, ImpsUOM uom2, ImpsUOMValue value2);
  }

  /// <summary>The offset of a machine or component from its reference point.</summary>
  public interface IfoOffset
  {
    ImpsUOMValue CenterLateralOffset { get; }
    void Initialize(MPS_UOM_Units unit, double centerLateralOffset, double inlineOffset, double verticalOffset, double width);
  }

  public interface IfoComponentParent
  {
  }

  public interface IfoContainerParent
  {
  }

  public interface IfoMachine
  {
    string Key { get; }
    string GUID { get; set; }
    string SubType { get; set; }
    ImpsUOMValue MaxWidth { get; }
    IfoOffset Offset { get; }
  }

  public interface IfoComponent
  {
    string Key { get; }
    IfoOffset Offset { get; }
  }

  public interface IfoContainer
  {
    string Key { get; }
    object XREF { get; set; }
    IfoCollection<IfoContainer> Containers { get; }
    ImpsUOMValue Capacity { get; }
  }

  public interface IfoSensor
  {
    string Key { get; }
    object XREF { get; set; }
  }

  public interface IfoComponentUse
  {
    string Key { get; }
  }

  public interface IfoSensorUse3
  {
    string Key { get; }
    IfoSensor Sensor { get; }
    IfoComponentUse ComponentUse { get; }
    ImpsUOMValue Value { get; }
  }

  public interface IfoContainerUse
  {
    string Key { get; }
    IfoContainer Container { get; }
    IfoCollection<IfoSensorUse3> SensorUses { get; }
  }

  public interface IfoProductUse
  {
    string Key { get; }
  }

  public interface IfoContainerProductUse
  {
  }

  public interface IfoExtent
  {
    void AddUTC(double utc);
    void AddTime(DateTime time);
  }

  public interface IfoRegion
  {
    string Key { get; }
    string Notes { get; set; }
    IfoExtent Extent { get; }
    IfoProperties UserProperties { get; }
    IfoCollection<IfoSensorUse3> SensorUses { get; }
    IfoCollection<IfoContainerUse> ContainerUses { get; }
    IfoCollection<IfoProductUse> ProductUses { get; }
    IfoCollection<object> MachineUses { get; }
    IfoCollection<object> OperatorUses { get; }
  }

  public interface IfoRegionLoader
  {
    IfoRegion Region { get; }
    void AddMachineUse(IfoMachine machine, object parent, string hitch, bool primary);
    void AddOperatorUse(IfoOperator oper, ImpsUOMValue labor);
    IfoProductUse AddProductUse(IfoProduct product);
    IfoContainerProductUse LinkProductToContainer(IfoProductUse productUse, IfoContainerUse containerUse, double proportion);
    void SetComponentUseEngaged(string componentUseKey, bool engaged);
    void AddFCDSite(double x, double y, double utc, FODM_MappableStates state, bool engaged, double heading,
      ImpsUOMValue speedOrDuration, ImpsUOMValue distance, ImpsUOMValue width, ImpsUOMValue elevation);
    void Update();
  }

  public interface IfoSummary
  {
    IfoDomains Domains { get; }
    IfoCollection<IfoProduct> Products { get; }
    IfoCollection<IfoMachine> Machines { get; }
    IfoCollection<IfoOperator> Operators { get; }
    IfoCollection<IfoRegion> Regions { get; }
    IfoProperties Properties { get; }
  }

  public interface IfoSummary3 : IfoSummary
  {
    bool ExportFile(string path, FODM_SummaryContents contents);
  }

  public interface IfoSummaryLoader
  {
    IfoSummary3 Summary { get; }
    IfoMachine AddMachine(string key, string name, string desc, bool isMachine, ImpsUOMValue maxWidth = null,
      ImpsUOM offsetUOM = null, double centerLateralOffset = 0, double inlineOffset = 0, double verticalOffset = 0, double width = 0);
    IfoComponent AddComponent(IfoComponentParent parent, string key, string name, string desc, ImpsUOM offsetUOM,
      double centerLateralOffset, double width, double inlineOffset, double rateScalar, FODM_SourceModes sourceMode, FODM_SourceModes flowMode);
    IfoContainer AddContainer(IfoContainerParent parent, string key, string name, string desc, ImpsUOMValue capacity);
    IfoSensor AddSensor(IfoComponent component, string key, string name, string desc, string attribute, ImpsUOMValue value,
      bool isConstant, bool isMapped, object xref, IfoContainer container);
    IfoSensor AddSlaveSensor(IfoComponent component, string key, string name, string desc, IfoSensor master, IfoContainer container);
    IfoOperator AddOperator(string key, string name, string desc);
    IfoTask AddTask(string key, string name, string desc);
    IfoCrop AddCrop(string key, string name, string desc);
    IfoDomain AddDomain(string key, string name, FODM_DomainTypes type, string parentKey, string desc);
    IfoDomain AddDomainEx(string key, string name, FODM_DomainTypes type, string parentKey, string desc, string notes);
    IfoProduct AddProductEx(string key, string name, string desc, ImpsUOM appUOM, FODM_ProductTypes type, FODM_ProductForms form, ImpsUOMValue mixQuantity);
    void AddCommodityToCrop(string cropKey, string productKey);
    void UpdateDeviceProperty(string key, string value);
    IfoRegionLoader GetRegion(string key, int state, IfoDomain domain, string name);
  }

  public interface IfoSummaryLoader3 : IfoSummaryLoader
  {
  }
}

namespace TorraNor.COM.UOM
{
  public interface ImpsUOM
  {
    MPS_UOM_Units Unit { get; }
    MPS_UOM_Units Numerator { get; }
  }

  public interface ImpsCommodityUOM : ImpsUOM
  {
    bool CalcAsTurnout { get; set; }
  }

  public interface ImpsUOMValue
  {
    double Value { get; set; }
    MPS_UOM_Units Numerator { get; }
    MPS_UOM_Units Denominator { get; }
    MPS_UOM_Domains Domain { get; }
    string Name { get; }
    void LoadValue(double value, MPS_UOM_Units numerator, MPS_UOM_Units denominator);
    /// <summary>The value in numerator per (quantity x denominator).</summary>
    double Convert(MPS_UOM_Units numerator, double quantity, MPS_UOM_Units denominator, MPS_UOM_Units denominator2);
  }

  public interface ImpsUOMFactory
  {
    ImpsUOMValue GetUOMValue(MPS_UOM_Units numerator, MPS_UOM_Units denominator);
    ImpsUOMValue GetUOMValue2(MPS_UOM_Units numerator);
    ImpsUOMValue GetUOMValue3(MPS_UOM_Units numerator, double value);
    ImpsUOMValue GetUOMValueEx(MPS_UOM_Units numerator, MPS_UOM_Units denominator, double value);
    ImpsUOM GetUOM(MPS_UOM_Units numerator, MPS_UOM_Units denominator);
    ImpsUOM GetUOM2(MPS_UOM_Units numerator);
    ImpsCommodityUOM GetCommodityUOM(MPS_UOM_Units numerator, MPS_UOM_Units denominator, double weight, double moisture, bool calcAsTurnout, bool dry);
    MPS_UOM_Units DeereUOMToTorraNor(string deereUnit);
    ImpsUOM DeereUOMToTorraNorUOM(string deereUnit);
    ImpsUOMValue DeereUOMToTorraNorUOMValue(string deereUnit, double value);
    double Convert(double value, ImpsUOM from, ImpsUOM to);
  }
}
