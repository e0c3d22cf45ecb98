// Stand-in of the FODM host, for running the plug-in without the host: the summary loader
// (ProgID FODM.foSummaryLoader) and the summary it fills. It keeps in memory what a FODD adds
// (domains, products, crops, tasks, operators, machines with their parts, regions with their
// uses and sites) so that a caller can read it back, and ExportFile writes it as plain XML.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TorraNor.COM.UOM;

namespace TorraNor.COM.FODM
{
  [ProgId("FODM.foSummaryLoader")]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class foSummaryLoader : IfoSummaryLoader3
  {
    readonly foSummary _summary = new foSummary();

    public IfoSummary3 Summary { get { return _summary; } }
    /// <summary>The device properties the FODD updates while it reads.</summary>
    public IfoProperties DeviceProperties { get; } = new foProperties();

    /// <summary>Null when a machine with this key exists already.</summary>
    public IfoMachine AddMachine(string key, string name, string desc, bool isMachine, ImpsUOMValue maxWidth = null,
      ImpsUOM offsetUOM = null, double centerLateralOffset = 0, double inlineOffset = 0, double verticalOffset = 0, double width = 0)
    {
      if (_summary.Machines[key] != null) return null;
      foMachine machine = new foMachine(key, name, isMachine, maxWidth ?? new mpsUOMValue(0, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE));
      machine.Offset.Initialize(offsetUOM == null ? MPS_UOM_Units.MPS_UOM_NONE : offsetUOM.Unit, centerLateralOffset, inlineOffset, verticalOffset, width);
      return _summary.MachineList.Add(key, machine);
    }

    /// <summary>A part's key is its machine's key followed by the key given.</summary>
    public IfoComponent AddComponent(IfoComponentParent parent, string key, string name, string desc, ImpsUOM offsetUOM,
      double centerLateralOffset, double width, double inlineOffset, double rateScalar, FODM_SourceModes sourceMode, FODM_SourceModes flowMode)
    {
      foMachine machine = foMachine.Of(parent);
      foComponent component = new foComponent(machine, machine.Key + key, name);
      component.Offset.Initialize(offsetUOM.Unit, centerLateralOffset, inlineOffset, 0, width);
      return machine.Components.Add(component.Key, component);
    }

    public IfoContainer AddContainer(IfoContainerParent parent, string key, string name, string desc, ImpsUOMValue capacity)
    {
      foMachine machine = foMachine.Of(parent);
      foContainer container = new foContainer(machine, machine.Key + key, name, capacity);
      if (parent is foContainer) ((foContainer)parent).Children.Add(container.Key, container);
      return machine.Containers.Add(container.Key, container);
    }

    public IfoSensor AddSensor(IfoComponent component, string key, string name, string desc, string attribute, ImpsUOMValue value,
      bool isConstant, bool isMapped, object xref, IfoContainer container)
    {
      foComponent owner = (foComponent)component;
      foSensor sensor = new foSensor(owner.Machine.Key + key, name, attribute, value, owner, (foContainer)container) { XREF = xref };
      return owner.Machine.Sensors.Add(sensor.Key, sensor);
    }

    public IfoSensor AddSlaveSensor(IfoComponent component, string key, string name, string desc, IfoSensor master, IfoContainer container)
    {
      foSensor m = (foSensor)master;
      return AddSensor(component, key, name, desc, m.Attribute, new mpsUOMValue(0, m.Value.Numerator, m.Value.Denominator), false, true, null, container);
    }

    public IfoOperator AddOperator(string key, string name, string desc)
    {
      return _summary.Operators[key] ?? _summary.OperatorList.Add(key, new foOperator(key, name));
    }

    public IfoTask AddTask(string key, string name, string desc)
    {
      return _summary.Tasks[key] ?? _summary.Tasks.Add(key, new foTask(key, name));
    }

    public IfoCrop AddCrop(string key, string name, string desc)
    {
      return _summary.Crops[key] ?? _summary.Crops.Add(key, new foCrop(key, name));
    }

    public IfoDomain AddDomain(string key, string name, FODM_DomainTypes type, string parentKey, string desc)
    {
      return _summary.Domains[key] ?? _summary.DomainList.Add(key, new foDomain(_summary, key, name, type, parentKey));
    }

    public IfoDomain AddDomainEx(string key, string name, FODM_DomainTypes type, string parentKey, string desc, string notes)
    {
      return AddDomain(key, name, type, parentKey, desc);
    }

    public IfoProduct AddProductEx(string key, string name, string desc, ImpsUOM appUOM, FODM_ProductTypes type, FODM_ProductForms form, ImpsUOMValue mixQuantity)
    {
      return _summary.Products[key] ?? _summary.ProductList.Add(key, new foProduct(key, name, appUOM, type, form, mixQuantity));
    }

    public void AddCommodityToCrop(string cropKey, string productKey)
    {
      ((foCrop)_summary.Crops[cropKey]).Commodities.Add(productKey);
    }

    public void UpdateDeviceProperty(string key, string value)
    {
      IfoProperty property = DeviceProperties[key] ?? DeviceProperties.Create(key, key, value);
      property.Value = value;
    }

    /// <summary>The loader of the region with this key, made on first use.</summary>
    public IfoRegionLoader GetRegion(string key, int state, IfoDomain domain, string name)
    {
      foRegion region = (foRegion)_summary.Regions[key] ?? (foRegion)_summary.RegionList.Add(key, new foRegion(key, name, state, domain));
      return new foRegionLoader(region);
    }
  }

  public class foSummary : IfoSummary3
  {
    public IfoDomains Domains { get { return DomainList; } }
    public IfoCollection<IfoProduct> Products { get { return ProductList; } }
    public IfoCollection<IfoMachine> Machines { get { return MachineList; } }
    public IfoCollection<IfoOperator> Operators { get { return OperatorList; } }
    public IfoCollection<IfoRegion> Regions { get { return RegionList; } }
    public IfoProperties Properties { get; } = new foProperties();
    public foCollection<IfoTask> Tasks { get; } = new foCollection<IfoTask>();
    public foCollection<IfoCrop> Crops { get; } = new foCollection<IfoCrop>();

    internal readonly foDomains DomainList = new foDomains();
    internal readonly foCollection<IfoProduct> ProductList = new foCollection<IfoProduct>();
    internal readonly foCollection<IfoMachine> MachineList = new foCollection<IfoMachine>();
    internal readonly foCollection<IfoOperator> OperatorList = new foCollection<IfoOperator>();
    internal readonly foCollection<IfoRegion> RegionList = new foCollection<IfoRegion>();

    public bool ExportFile(string path, FODM_SummaryContents contents)
    {
      SummaryExport.Write(this, path);
      return true;
    }
  }

  public class foDomains : foCollection<IfoDomain>, IfoDomains
  {
  }

  public class foDomain : IfoDomain
  {
    readonly foSummary _summary;
    public foDomain(foSummary summary, string key, string name, FODM_DomainTypes type, string parentKey)
    {
      _summary = summary; Key = key; Name = name; DomainType = type; ParentKey = parentKey;
      BoundaryWKT = "";
    }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public FODM_DomainTypes DomainType { get; private set; }
    public string ParentKey { get; private set; }
    /// <summary>The domain named by the parent key, null when there is none.</summary>
    public IfoDomain Parent { get { return _summary.Domains[ParentKey]; } }
    public string GUID { get; set; }
    public string BoundaryWKT { get; set; }
    public ImpsUOMValue ReportedArea { get; } = new mpsUOMValue(0, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
  }

  public class foTask : IfoTask
  {
    public foTask(string key, string name) { Key = key; Name = name; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public string GUID { get; set; }
  }

  public class foCrop : IfoCrop
  {
    public foCrop(string key, string name) { Key = key; Name = name; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public IfoProperties Properties { get; } = new foProperties();
    public List<string> Commodities { get; } = new List<string>();
  }

  public class foOperator : IfoOperator
  {
    public foOperator(string key, string name) { Key = key; Name = name; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public string GUID { get; set; }
    public IfoProperties Properties { get; } = new foProperties();
  }

  public class foMixElement : IfoMixElement
  {
    public foMixElement(IfoProduct product, ImpsUOMValue quantity) { Product = product; Quantity = quantity; }
    public IfoProduct Product { get; private set; }
    public ImpsUOMValue Quantity { get; private set; }
  }

  public class foMixElements : foCollection<IfoMixElement>, IfoMixElements
  {
    public foMixElements(ImpsUOMValue mixQuantity) { MixQuantity = mixQuantity; }
    public IfoMixElement Create(IfoProduct product, ImpsUOMValue quantity) { return Add(null, new foMixElement(product, quantity)); }
    public IfoMixElement Carrier { get; set; }
    public ImpsUOMValue MixQuantity { get; private set; }
  }

  public class foProduct : IfoProduct
  {
    public foProduct(string key, string name, ImpsUOM appUOM, FODM_ProductTypes type, FODM_ProductForms form, ImpsUOMValue mixQuantity)
    {
      Key = key; Name = name; AppUOM = appUOM; ProductType = type; ProductForm = form;
      MixElements = new foMixElements(mixQuantity ?? new mpsUOMValue(0, appUOM == null ? MPS_UOM_Units.MPS_UOM_NONE : appUOM.Numerator, MPS_UOM_Units.MPS_UOM_NONE));
    }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public string GUID { get; set; }
    public FODM_ProductTypes ProductType { get; private set; }
    public FODM_ProductForms ProductForm { get; private set; }
    public string SubType { get; set; }
    public ImpsUOM AppUOM { get; private set; }
    public IfoMixElements MixElements { get; private set; }
    /// <summary>The units and values given by AssignUnits.</summary>
    public object[] Units { get; private set; }
    public void AssignUnits(ImpsUOM uom1, ImpsUOMValue value1, ImpsUOM uom2, ImpsUOMValue value2)
    {
      Units = new object[] { uom1, value1, uom2, value2 };
    }
  }

  public class foOffset : IfoOffset
  {
    public ImpsUOMValue CenterLateralOffset { get; } = new mpsUOMValue(0, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
    public ImpsUOMValue InlineOffset { get; } = new mpsUOMValue(0, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
    public ImpsUOMValue VerticalOffset { get; } = new mpsUOMValue(0, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
    public ImpsUOMValue Width { get; } = new mpsUOMValue(0, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
    public void Initialize(MPS_UOM_Units unit, double centerLateralOffset, double inlineOffset, double verticalOffset, double width)
    {
      CenterLateralOffset.LoadValue(centerLateralOffset, unit, MPS_UOM_Units.MPS_UOM_NONE);
      InlineOffset.LoadValue(inlineOffset, unit, MPS_UOM_Units.MPS_UOM_NONE);
      VerticalOffset.LoadValue(verticalOffset, unit, MPS_UOM_Units.MPS_UOM_NONE);
      Width.LoadValue(width, unit, MPS_UOM_Units.MPS_UOM_NONE);
    }
  }

  /// <summary>A machine or implement with every component, container and sensor added to it.</summary>
  public class foMachine : IfoMachine, IfoComponentParent, IfoContainerParent
  {
    public foMachine(string key, string name, bool isMachine, ImpsUOMValue maxWidth) { Key = key; Name = name; IsMachine = isMachine; MaxWidth = maxWidth; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public bool IsMachine { get; private set; }
    public string GUID { get; set; }
    public string SubType { get; set; }
    public ImpsUOMValue MaxWidth { get; private set; }
    public IfoOffset Offset { get; } = new foOffset();
    public foCollection<foComponent> Components { get; } = new foCollection<foComponent>();
    public foCollection<foContainer> Containers { get; } = new foCollection<foContainer>();
    public foCollection<foSensor> Sensors { get; } = new foCollection<foSensor>();

    internal static foMachine Of(object parent)
    {
      return parent as foMachine ?? (parent is foComponent ? ((foComponent)parent).Machine : ((foContainer)parent).Machine);
    }
  }

  public class foComponent : IfoComponent, IfoComponentParent
  {
    public foComponent(foMachine machine, string key, string name) { Machine = machine; Key = key; Name = name; }
    public foMachine Machine { get; private set; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public IfoOffset Offset { get; } = new foOffset();
  }

  public class foContainer : IfoContainer, IfoContainerParent
  {
    public foContainer(foMachine machine, string key, string name, ImpsUOMValue capacity) { Machine = machine; Key = key; Name = name; Capacity = capacity; }
    public foMachine Machine { get; private set; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public object XREF { get; set; }
    public IfoCollection<IfoContainer> Containers { get { return Children; } }
    internal readonly foCollection<IfoContainer> Children = new foCollection<IfoContainer>();
    public ImpsUOMValue Capacity { get; private set; }
  }

  public class foSensor : IfoSensor
  {
    public foSensor(string key, string name, string attribute, ImpsUOMValue value, foComponent component, foContainer container)
    {
      Key = key; Name = name; Attribute = attribute; Value = value; Component = component; Container = container;
    }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public string Attribute { get; private set; }
    public ImpsUOMValue Value { get; private set; }
    public foComponent Component { get; private set; }
    public foContainer Container { get; private set; }
    public object XREF { get; set; }
  }
}
