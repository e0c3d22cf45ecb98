/*
 * Reads layer listings and per-file prescription details from a spatial catalog XML document with
 * XPath. Each constructor passes the XML or stream to XpathUtil and then calls SetQueries, which
 * registers the SpatialCatalog3 namespaces and fills the catalog prefix into the query templates.
 * The layer properties return a map from file name to layer name. The per-file methods find the
 * first PrescriptionLayer with a matching fileName and read rate lookups, the bounding rectangle
 * or data value attributes from its first matching descendant, returning an empty dictionary when
 * nothing matches.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EIC.Tools.Util;
using RallaRia.Core.Util;

using RallaRia.RepresentationSystem;

using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
  public class FieldExportXpathUtil : XpathUtil
  {
    private const string PRESCRIPTIONLAYER_PREFIX = "{0}:SpatialCatalog/{0}:SpatialItems/";

    private XmlNamespaceManager _nameSpaceManager;

    /// <summary>
    /// Query templates: {0} is the catalog namespace prefix, filled in once by SetQueries, so these
    /// fields hold usable XPath only after construction; the // step finds eridFieldRef on any
    /// element below SpatialItems.
    /// </summary>
    private string _fieldIDQuery = "{0}:SpatialCatalog/{0}:SpatialItems//@eridFieldRef";

    private string _firstPrescriptionQuery = "{0}:SpatialCatalog/{0}:SpatialItems//{0}:PrescriptionLayer";

    /// <summary>
    /// These element names are compared with LocalName, so any namespace prefix on the elements is
    /// ignored.
    /// </summary>
    private string _prescriptionDataValueName = "PrescriptionDataValue";
    private string _mapBoundingRecPrescriptionName = "MBR";

    private string _prescriptionValueLookupName = "ValueLookup";
    private string _referenceLayerQuery = "{0}:SpatialCatalog/{0}:SpatialItems/{0}:ReferenceLayer";

    private string _varietyLocatorLayerQuery = "{0}:SpatialCatalog/{0}:SpatialItems/{0}:VarietyLocatorLayer";

    /// <summary>
    /// Turns a variableRepresentation and a sourceUOM attribute into the unit text appended to each
    /// rate.
    /// </summary>
    public delegate string RxUOMGetter(string vr, string uom);

    public FieldExportXpathUtil(string xml)
      : base(xml)
    {
      // Must follow the base constructor, because SetQueries reads Navigator.NameTable.
      SetQueries(SpatialCatalog3.QualifiedNamespaces, SpatialCatalog3.Namespace);
    }

    public FieldExportXpathUtil(Stream stream)
      : this(stream, false)
    {
    }

    public FieldExportXpathUtil(Stream stream, bool resetStream)
      : base(stream, resetStream)
    {
      SetQueries(SpatialCatalog3.QualifiedNamespaces, SpatialCatalog3.Namespace);
    }

    /// <summary>
    /// Uses the first eridFieldRef found and normalizes it through ModelUtil.GetFieldID.
    /// </summary>
    public string FieldID
    {
      get { return ModelUtil.GetFieldID(GetFirstName(_fieldIDQuery)); }
    }

    public Dictionary<string, string> PrescriptionLayers
    {
      get { return GetPrescriptionLayers(_firstPrescriptionQuery); }
    }

    /// <summary>
    /// Reference and variety locator layers use the same fileName-to-name mapping with their own
    /// queries.
    /// </summary>
    public Dictionary<string, string> ReferenceLayers
    {
      get { return GetPrescriptionLayers(_referenceLayerQuery); }
    }

    public Dictionary<string, string> VarietyLocatorLayers
    {
      get { return GetPrescriptionLayers(_varietyLocatorLayerQuery); }
    }

    /// <summary>
    /// Example: in the layer whose fileName matches, a ValueLookup entry with encodedValue "2" and
    /// value "35" yields key "2" mapped to "35" followed by a space and the unit label from
    /// GetRxUOM.
    /// </summary>
    public Dictionary<string, string> GetPrescriptionRates(string fileName)
    {
      return GetPrescriptions(_firstPrescriptionQuery,
                              _prescriptionDataValueName,
                              _prescriptionValueLookupName,
                              fileName,
                              GetRxUOM);
    }

    /// <summary>
    /// Builds a VariableNumber with value 0 only to read its SourceUnitLabel; sourceUOM is the
    /// lookup key into UnitSystemManager.Instance.UnitOfMeasures.
    /// </summary>
    public string GetRxUOM(string vr, string sourceUOM)
    {
      VariableNumber num = new VariableNumber(vr, UnitSystemManager.Instance.UnitOfMeasures[sourceUOM], 0d);
      return num.SourceUnitLabel;
    }

    /// <summary>
    /// Searches the PrescriptionLayer whose fileName equals fileName; no match gives an empty
    /// dictionary.
    /// </summary>
    public IDictionary<string, string> GetRxMBR(string fileName)
    {
      return GetMapBoundingRectangle(_firstPrescriptionQuery, _mapBoundingRecPrescriptionName, fileName);
    }

    public IDictionary<string, string> GetRxDataValue(string fileName)
    {
      return GetPrescriptionAttributes(_firstPrescriptionQuery, _prescriptionDataValueName, fileName);
    }

    protected override XmlNamespaceManager NamespaceManager
    {
      get { return _nameSpaceManager; }
    }

    private void SetQueries(XmlQualifiedName[] namespaces, string spatialCatalogNamespace)
    {
      // The manager is built on the navigator's own name table and registers every prefix from
      // namespaces; NamespaceManager hands it to the base.
      _nameSpaceManager = new XmlNamespaceManager(Navigator.NameTable);
      foreach (XmlQualifiedName qualifiedName in namespaces)
      {
        _nameSpaceManager.AddNamespace(qualifiedName.Name, qualifiedName.Namespace);
      }

      // string.Format replaces every {0} in a template, so each step of the query gets the prefix.
      _fieldIDQuery = string.Format(_fieldIDQuery, spatialCatalogNamespace);

      _firstPrescriptionQuery =
        string.Format(_firstPrescriptionQuery, spatialCatalogNamespace);

      _referenceLayerQuery = string.Format(_referenceLayerQuery, spatialCatalogNamespace);

      _varietyLocatorLayerQuery = string.Format(_varietyLocatorLayerQuery, spatialCatalogNamespace);
    }

    private Dictionary<string, string> GetPrescriptionLayers(string xpathQuery)
    {
      Dictionary<string, string> layers = new Dictionary<string, string>();
      XPathNodeIterator iterator = GetIterator(xpathQuery);

      while (iterator.MoveNext())
      {
        string name = iterator.Current.GetAttribute("name", string.Empty);
        string fileName = iterator.Current.GetAttribute("fileName", string.Empty);

        // A repeated fileName keeps the first layer's name, and since GetAttribute returns an
        // empty string for a missing attribute, all layers lacking fileName collapse into one
        // entry.
        if (!layers.ContainsKey(fileName))
        {
          layers.Add(fileName, name);
        }
      }
      return layers;
    }

    /// <summary>
    /// Only the first layer whose fileName matches is searched, and within it only the first
    /// prescriptionValue element; each return below ends the search there, found or not.
    /// </summary>
    private Dictionary<string, string> GetPrescriptions(string layerPath, string prescriptionValue, string encodedValue, string fileName, RxUOMGetter rxUOMGetter)
    {
      Dictionary<string, string> layers = new Dictionary<string, string>();
      XPathNodeIterator iterator = GetIterator(layerPath);
      while (iterator.MoveNext())
      {
        if (iterator.Current.GetAttribute("fileName", string.Empty) == fileName)
        {
          string name = "";
          string value = "";
          string uom = "";
          // false excludes the layer element itself, so only elements beneath it are checked.
          XPathNodeIterator nodeIt = iterator.Current.SelectDescendants(XPathNodeType.Element, false);
          while (nodeIt.MoveNext())
          {
            if (nodeIt.Current.LocalName == prescriptionValue)
            {
              // The unit label is computed once per data value element and shared by all its
              // lookup entries.
              uom = rxUOMGetter(nodeIt.Current.GetAttribute("variableRepresentation", string.Empty), nodeIt.Current.GetAttribute("sourceUOM", string.Empty));

              XPathNodeIterator lookupIt = nodeIt.Current.SelectDescendants(XPathNodeType.Element, false);
              while (lookupIt.MoveNext())
              {
                if (lookupIt.Current.LocalName == encodedValue)
                {
                  // With self included, the lookup element itself is visited. It yields no entry
                  // if it has no encodedValue attribute.
                  XPathNodeIterator subIt = lookupIt.Current.SelectDescendants(XPathNodeType.Element, true);
                  while (subIt.MoveNext())
                  {
                    value = subIt.Current.GetAttribute("value", string.Empty);
                    name = subIt.Current.GetAttribute("encodedValue", string.Empty);

                    // Entries without an encodedValue are skipped, and a repeated encodedValue
                    // keeps its first value.
                    if (name.Length > 0 && !layers.ContainsKey(name))
                    {
                      layers.Add(name, string.Format("{0} {1}", value, uom));
                    }
                  }
                }
              }
              return layers;
            }
          }
          return layers;
        }
      }
      return layers;
    }

    private IDictionary<string, string> GetMapBoundingRectangle(string layerPath, string mbrName, string fileName)
    {
      IDictionary<string, string> layer = new Dictionary<string, string>();
      XPathNodeIterator iterator = GetIterator(layerPath);
      while (iterator.MoveNext())
      {
        if (iterator.Current.GetAttribute("fileName", string.Empty) == fileName)
        {
          XPathNodeIterator nodeIt = iterator.Current.SelectDescendants(XPathNodeType.Element, false);
          while (nodeIt.MoveNext())
          {
            if (nodeIt.Current.LocalName == mbrName)
            {
              // Self is included, so the MBR element's own six attributes are read; an element
              // nested inside MBR would add the same keys again, and Dictionary.Add throws
              // ArgumentException on a repeated key.
              XPathNodeIterator subIt = nodeIt.Current.SelectDescendants(XPathNodeType.Element, true);
              while (subIt.MoveNext())
              {
                layer.Add("uomSource", subIt.Current.GetAttribute("uomSource", string.Empty));
                layer.Add("uomTarget", subIt.Current.GetAttribute("uomTarget", string.Empty));
                layer.Add("north", subIt.Current.GetAttribute("north", string.Empty));
                layer.Add("south", subIt.Current.GetAttribute("south", string.Empty));
                layer.Add("east", subIt.Current.GetAttribute("east", string.Empty));
                layer.Add("west", subIt.Current.GetAttribute("west", string.Empty));
              }
              return layer;
            }
          }
          return layer;
        }
      }
      return layer;
    }

    /// <summary>
    /// Returns the four attributes of the matching PrescriptionDataValue plus, for each
    /// MaximumRate, MinimumRate, OutOfFieldRate or LossOfGPSRate element beneath it, keys such as
    /// "MaximumRate value"; an absent rate element adds no keys.
    /// </summary>
    private IDictionary<string, string> GetPrescriptionAttributes(string layerPath, string prescriptionValue, string fileName)
    {
      IDictionary<string, string> layer = new Dictionary<string, string>();
      XPathNodeIterator iterator = GetIterator(layerPath);
      while (iterator.MoveNext())
      {
        if (iterator.Current.GetAttribute("fileName", string.Empty) == fileName)
        {
          XPathNodeIterator nodeIt = iterator.Current.SelectDescendants(XPathNodeType.Element, false);
          while (nodeIt.MoveNext())
          {
            if (nodeIt.Current.LocalName == prescriptionValue)
            {
              layer.Add("dataPlaneID", nodeIt.Current.GetAttribute("dataPlaneID", string.Empty));
              layer.Add("sourceUOM", nodeIt.Current.GetAttribute("sourceUOM", string.Empty));
              layer.Add("targetUOM", nodeIt.Current.GetAttribute("targetUOM", string.Empty));
              layer.Add("variableRepresentation", nodeIt.Current.GetAttribute("variableRepresentation", string.Empty));

              // Searches all descendants, not only direct children, so deeper rate elements are
              // found too.
              XPathNodeIterator it = nodeIt.Current.SelectDescendants(XPathNodeType.Element, false);
              while (it.MoveNext())
              {
                string lname = it.Current.LocalName;
                switch (lname)
                {
                  case "MaximumRate":
                    AddElementAttributes(layer, it, lname);
                    break;
                  case "MinimumRate":
                    AddElementAttributes(layer, it, lname);
                    break;
                  case "OutOfFieldRate":
                    AddElementAttributes(layer, it, lname);
                    break;
                  case "LossOfGPSRate":
                    AddElementAttributes(layer, it, lname);
                    break;
                }
              }
              return layer;
            }
          }
          return layer;
        }
      }
      return layer;
    }

    private void AddElementAttributes(IDictionary<string, string> layer, XPathNodeIterator iterator, string name)
    {
      // Self is included, so the rate element's own attributes are read. Example: MaximumRate with
      // value "200" adds "MaximumRate value" mapped to "200"; a second element of that name, or a
      // child element, repeats a key and makes Add throw.
      XPathNodeIterator subIt = iterator.Current.SelectDescendants(XPathNodeType.Element, true);
      while (subIt.MoveNext())
      {
        layer.Add(string.Format("{0} value", name), subIt.Current.GetAttribute("value", string.Empty));
        layer.Add(string.Format("{0} sourceUOM", name), subIt.Current.GetAttribute("sourceUOM", string.Empty));
        layer.Add(string.Format("{0} variableRepresentation", name), subIt.Current.GetAttribute("variableRepresentation", string.Empty));
      }
    }
  }
}
