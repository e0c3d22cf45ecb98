// Stand-in of the FODM host, for running the plug-in without the host: a region of the summary
// (the data of one task on one domain), its loader, the uses of machine parts, products and
// operators in it, and its sites.
using System;
using System.Collections.Generic;
using TorraNor.COM.UOM;

namespace TorraNor.COM.FODM
{
  public class foExtent : IfoExtent
  {
    static readonly DateTime Epoch = new DateTime(1970, 1, 1);
    public DateTime? Start { get; private set; }
    public DateTime? End { get; private set; }
    /// <summary>Seconds since 1970-01-01.</summary>
    public void AddUTC(double utc) { AddTime(Epoch.AddSeconds(utc)); }
    public void AddTime(DateTime time)
    {
      if (Start == null || time < Start) Start = time;
      if (End == null || time > End) End = time;
    }
  }

  public class foComponentUse : IfoComponentUse
  {
    public foComponentUse(foComponent component) { Component = component; }
    public foComponent Component { get; private set; }
    public string Key { get { return Component.Key; } }
    public bool Engaged { get; set; }
  }

  public class foSensorUse : IfoSensorUse3
  {
    public foSensorUse(foSensor sensor, IfoComponentUse componentUse)
    {
      Sensor = sensor; ComponentUse = componentUse;
      Value = new mpsUOMValue(sensor.Value.Value, sensor.Value.Numerator, sensor.Value.Denominator);
    }
    public string Key { get { return Sensor.Key; } }
    public IfoSensor Sensor { get; private set; }
    public IfoComponentUse ComponentUse { get; private set; }
    public ImpsUOMValue Value { get; private set; }
  }

  public class foContainerUse : IfoContainerUse
  {
    public foContainerUse(foContainer container) { Container = container; }
    public string Key { get { return Container.Key; } }
    public IfoContainer Container { get; private set; }
    public IfoCollection<IfoSensorUse3> SensorUses { get { return SensorUseList; } }
    internal readonly foCollection<IfoSensorUse3> SensorUseList = new foCollection<IfoSensorUse3>();
  }

  public class foProductUse : IfoProductUse
  {
    public foProductUse(IfoProduct product) { Product = product; }
    public IfoProduct Product { get; private set; }
    public string Key { get { return Product.Key; } }
  }

  public class foContainerProductUse : IfoContainerProductUse
  {
    public foContainerProductUse(IfoProductUse productUse, IfoContainerUse containerUse, double proportion)
    {
      ProductUse = productUse; ContainerUse = containerUse; Proportion = proportion;
    }
    public IfoProductUse ProductUse { get; private set; }
    public IfoContainerUse ContainerUse { get; private set; }
    public double Proportion { get; private set; }
  }

  public class foOperatorUse
  {
    public foOperatorUse(IfoOperator oper, ImpsUOMValue labor) { Operator = oper; Labor = labor; }
    public IfoOperator Operator { get; private set; }
    public ImpsUOMValue Labor { get; private set; }
  }

  /// <summary>One recorded point; Update stores the region's sensor values and engaged
  /// components on the last site.</summary>
  public class foSite
  {
    public double X, Y, UTC, Heading;
    public FODM_MappableStates State;
    public bool Engaged;
    public double[] Values;
    public Dictionary<string, double> SensorValues = new Dictionary<string, double>();
    public List<string> EngagedComponents = new List<string>();
  }

  public class foRegion : IfoRegion
  {
    public foRegion(string key, string name, int state, IfoDomain domain) { Key = key; Name = name; State = state; Domain = domain; }
    public string Key { get; private set; }
    public string Name { get; private set; }
    public int State { get; private set; }
    public IfoDomain Domain { get; private set; }
    public string Notes { get; set; }
    public IfoExtent Extent { get; } = new foExtent();
    public IfoProperties UserProperties { get; } = new foProperties();
    public IfoCollection<IfoSensorUse3> SensorUses { get { return SensorUseList; } }
    public IfoCollection<IfoContainerUse> ContainerUses { get { return ContainerUseList; } }
    public IfoCollection<IfoProductUse> ProductUses { get { return ProductUseList; } }
    public IfoCollection<object> MachineUses { get { return MachineUseList; } }
    public IfoCollection<object> OperatorUses { get { return OperatorUseList; } }
    public foCollection<foComponentUse> ComponentUses { get; } = new foCollection<foComponentUse>();
    public List<foContainerProductUse> ContainerProductUses { get; } = new List<foContainerProductUse>();
    public List<foSite> Sites { get; } = new List<foSite>();

    internal readonly foCollection<IfoSensorUse3> SensorUseList = new foCollection<IfoSensorUse3>();
    internal readonly foCollection<IfoContainerUse> ContainerUseList = new foCollection<IfoContainerUse>();
    internal readonly foCollection<IfoProductUse> ProductUseList = new foCollection<IfoProductUse>();
    internal readonly foCollection<object> MachineUseList = new foCollection<object>();
    internal readonly foCollection<object> OperatorUseList = new foCollection<object>();
  }

  public class foRegionLoader : IfoRegionLoader
  {
    readonly foRegion _region;
    public foRegionLoader(foRegion region) { _region = region; }
    public IfoRegion Region { get { return _region; } }

    /// <summary>Uses the machine with every component, container and sensor it has.</summary>
    public void AddMachineUse(IfoMachine machine, object parent, string hitch, bool primary)
    {
      foMachine m = (foMachine)machine;
      _region.MachineUseList.Add(m.Key, m);
      foreach (foComponent component in m.Components)
        _region.ComponentUses.Add(component.Key, new foComponentUse(component));
      foreach (foContainer container in m.Containers)
        _region.ContainerUseList.Add(container.Key, new foContainerUse(container));
      foreach (foSensor sensor in m.Sensors)
      {
        foSensorUse use = new foSensorUse(sensor, _region.ComponentUses[sensor.Component.Key]);
        _region.SensorUseList.Add(use.Key, use);
        if (sensor.Container != null)
          ((foContainerUse)_region.ContainerUseList[sensor.Container.Key]).SensorUseList.Add(use.Key, use);
      }
    }

    public void AddOperatorUse(IfoOperator oper, ImpsUOMValue labor) { _region.OperatorUseList.Add(oper.Key, new foOperatorUse(oper, labor)); }

    public IfoProductUse AddProductUse(IfoProduct product)
    {
      return _region.ProductUseList[product.Key] ?? _region.ProductUseList.Add(product.Key, new foProductUse(product));
    }

    public IfoContainerProductUse LinkProductToContainer(IfoProductUse productUse, IfoContainerUse containerUse, double proportion)
    {
      foContainerProductUse link = new foContainerProductUse(productUse, containerUse, proportion);
      _region.ContainerProductUses.Add(link);
      return link;
    }

    public void SetComponentUseEngaged(string componentUseKey, bool engaged)
    {
      foComponentUse use = _region.ComponentUses[componentUseKey];
      if (use != null) use.Engaged = engaged;
    }

    public void AddFCDSite(double x, double y, double utc, FODM_MappableStates state, bool engaged, double heading,
      ImpsUOMValue speedOrDuration, ImpsUOMValue distance, ImpsUOMValue width, ImpsUOMValue elevation)
    {
      _region.Sites.Add(new foSite
      {
        X = x, Y = y, UTC = utc, State = state, Engaged = engaged, Heading = heading,
        Values = new[] { speedOrDuration.Value, distance.Value, width.Value, elevation.Value }
      });
    }

    public void Update()
    {
      if (_region.Sites.Count == 0) return;
      foSite site = _region.Sites[_region.Sites.Count - 1];
      foreach (IfoSensorUse3 use in _region.SensorUses)
        site.SensorValues[use.Key] = use.Value.Value;
      foreach (foComponentUse use in _region.ComponentUses)
        if (use.Engaged) site.EngagedComponents.Add(use.Key);
    }
  }
}
