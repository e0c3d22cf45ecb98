// Stand-in of the FODM host, for running the plug-in without the host: writes what a summary
// holds as plain XML (IfoSummary3.ExportFile and the outside writer).
using System.Globalization;
using System.Xml;

namespace TorraNor.COM.FODM
{
  static class SummaryExport
  {
    public static void Write(foSummary s, string path)
    {
      XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
      using (XmlWriter w = XmlWriter.Create(path, settings))
      {
        w.WriteStartElement("Summary");
        w.WriteStartElement("Domains");
        foreach (foDomain d in s.Domains)
        {
          Start(w, "Domain", "key", d.Key, "name", d.Name, "type", ((int)d.DomainType).ToString(), "parent", d.ParentKey, "guid", d.GUID,
            "area", Num(d.ReportedArea.Value), "areaUnit", d.ReportedArea.Name);
          if (d.BoundaryWKT.Length > 0) w.WriteElementString("Boundary", d.BoundaryWKT);
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteStartElement("Products");
        foreach (foProduct p in s.Products)
        {
          Start(w, "Product", "key", p.Key, "name", p.Name, "type", ((int)p.ProductType).ToString(), "form", ((int)p.ProductForm).ToString(),
            "subType", p.SubType, "guid", p.GUID, "unit", p.AppUOM == null ? null : p.AppUOM.ToString());
          foreach (IfoMixElement e in p.MixElements)
          {
            Start(w, "MixElement", "product", e.Product == null ? null : e.Product.Key, "quantity", Num(e.Quantity.Value), "unit", e.Quantity.Name);
            w.WriteEndElement();
          }
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteStartElement("Crops");
        foreach (foCrop c in s.Crops)
        {
          Start(w, "Crop", "key", c.Key, "name", c.Name);
          Properties(w, c.Properties);
          foreach (string commodity in c.Commodities)
            w.WriteElementString("Commodity", commodity);
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteStartElement("Tasks");
        foreach (foTask t in s.Tasks)
        {
          Start(w, "Task", "key", t.Key, "name", t.Name, "guid", t.GUID);
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteStartElement("Operators");
        foreach (foOperator o in s.Operators)
        {
          Start(w, "Operator", "key", o.Key, "name", o.Name, "guid", o.GUID);
          Properties(w, o.Properties);
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteStartElement("Machines");
        foreach (foMachine m in s.Machines)
        {
          Start(w, "Machine", "key", m.Key, "name", m.Name, "machine", m.IsMachine ? "true" : "false", "subType", m.SubType, "guid", m.GUID,
            "maxWidth", Num(m.MaxWidth.Value));
          foreach (foComponent c in m.Components) { Start(w, "Component", "key", c.Key, "name", c.Name); w.WriteEndElement(); }
          foreach (foContainer c in m.Containers) { Start(w, "Container", "key", c.Key, "name", c.Name); w.WriteEndElement(); }
          foreach (foSensor c in m.Sensors)
          {
            Start(w, "Sensor", "key", c.Key, "name", c.Name, "attribute", c.Attribute, "unit", c.Value.Name);
            w.WriteEndElement();
          }
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteStartElement("Regions");
        foreach (foRegion r in s.Regions)
        {
          foExtent e = (foExtent)r.Extent;
          Start(w, "Region", "key", r.Key, "name", r.Name, "domain", r.Domain == null ? null : r.Domain.Key, "notes", r.Notes,
            "start", e.Start == null ? null : e.Start.Value.ToString("s"), "end", e.End == null ? null : e.End.Value.ToString("s"),
            "sites", r.Sites.Count.ToString());
          Properties(w, r.UserProperties);
          foreach (IfoProductUse p in r.ProductUses) { Start(w, "ProductUse", "product", p.Key); w.WriteEndElement(); }
          foreach (foSite site in r.Sites)
          {
            Start(w, "Site", "x", Num(site.X), "y", Num(site.Y), "utc", Num(site.UTC), "state", ((int)site.State).ToString(),
              "engaged", site.Engaged ? "true" : "false", "heading", Num(site.Heading));
            foreach (var v in site.SensorValues) { Start(w, "Value", "sensor", v.Key, "value", Num(v.Value)); w.WriteEndElement(); }
            w.WriteEndElement();
          }
          w.WriteEndElement();
        }
        w.WriteEndElement();
        w.WriteEndElement();
      }
    }

    static void Properties(XmlWriter w, IfoProperties properties)
    {
      foreach (IfoProperty p in properties)
      {
        Start(w, "Property", "key", p.Key, "name", p.Name, "value", p.Value);
        w.WriteEndElement();
      }
    }

    /// <summary>An element with the attributes given as name, value pairs (null values left out).</summary>
    static void Start(XmlWriter w, string element, params string[] attributes)
    {
      w.WriteStartElement(element);
      for (int i = 0; i < attributes.Length; i += 2)
        if (attributes[i + 1] != null) w.WriteAttributeString(attributes[i], attributes[i + 1]);
    }

    static string Num(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }
  }
}
