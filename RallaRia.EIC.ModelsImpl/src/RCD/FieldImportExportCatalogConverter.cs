/*
 * Rewrites a field import/export spatial catalog XML document so that its nodes sit in the
 * expected namespaces. DoConversion first checks the SpatialCatalog elements for a literal xmlns
 * attribute. That flag decides whether top-level sections move into the field import/export
 * namespace or into none. Setup children always move into the Setup namespace. When the flag is
 * false, DoConversion then appends the default namespace attribute to any catalog lacking it.
 * RemoveDefaultNamespaceText, handed to the base constructor, strips that same default-namespace
 * text from raw document text when its state is true or is not a bool.
 */
using System.Xml;

namespace RallaRia.EIC.ModelsImpl.RCD
{
  public class FieldImportExportCatalogConverter : XmlConverter
  {
    //-------------------------------
    //  Private Variables and Constants
    //-------------------------------
    private const string FIELD_IMPORT_EXPORT_NAMESPACE = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport";
    private const string RCD_SETUP_NAMESPACE = "urn:schemas-rallaria-com:RCD:Setup";

    //-------------------------------
    //  Construction
    //-------------------------------
    public FieldImportExportCatalogConverter(string filePath)
      : base(filePath, null, RemoveDefaultNamespaceText)
    {
    }

    //-------------------------------
    //  Protected Overridables
    //-------------------------------
    protected override object DoConversion(XmlDocument doc)
    {
      // True only when every SpatialCatalog element already carries a literal xmlns attribute, or
      // when there are none; false as soon as one lacks it.
      bool removeDefaultSpatialCatalogNamespaceAtEnd = IsDefaultSpatialCatalogNamespaceMissing(doc);

      // Change namespaces for ChildSpatialCatalog XML nodes
      XmlConverter.ChangeElementsPrefix(doc, "SpatialCatalog", FIELD_IMPORT_EXPORT_NAMESPACE, SpatialCatalog7.Namespace);
      XmlConverter.ChangeElementsNamespace(doc, "SpatialCatalog", FIELD_IMPORT_EXPORT_NAMESPACE, null);

      // Only the document's children and grandchildren are walked here; deeper nodes are reached
      // only through the Setup and SpatialItems cases.
      foreach (XmlNode childDoc in doc.ChildNodes)
      {
        foreach (XmlNode node in childDoc.ChildNodes)
        {
          switch (node.Name)
          {
            case "FileSchemaVersion":
            case "SourceApp":
              ChangeNamespace(node, removeDefaultSpatialCatalogNamespaceAtEnd);
              break;
            case "Setup":
              ChangeNamespace(node, removeDefaultSpatialCatalogNamespaceAtEnd);
              foreach (XmlNode setupNode in node.ChildNodes)
              {
                switch (setupNode.Name)
                {
                  case "FileSchemaVersion":
                  case "Participant":
                  case "Farm":
                  case "Field":
                    // These Setup children move to the Setup namespace whatever the flag says.
                    XmlConverter.ChangeNamespace(setupNode, RCD_SETUP_NAMESPACE, false);
                    break;
                }
              }
              break;
            case "SpatialItems":
              ChangeNamespace(node, removeDefaultSpatialCatalogNamespaceAtEnd);
              foreach (XmlNode spatialItemNode in node.ChildNodes)
              {
                switch (spatialItemNode.Name)
                {
                  case "HeadLand":
                    // HeadLand is the only node here that passes true to ChangeNamespace.
                    XmlConverter.ChangeNamespace(spatialItemNode, FIELD_IMPORT_EXPORT_NAMESPACE, true);
                    break;
                  case "Boundary":
                    foreach (XmlNode boundaryNode in spatialItemNode.ChildNodes)
                    {
                      // The Boundary element itself is left alone; only these two kinds of child
                      // are moved.
                      if (boundaryNode.Name == "NameIDPair" || boundaryNode.Name == "HeadlandLookup")
                      {
                        XmlConverter.ChangeNamespace(boundaryNode, FIELD_IMPORT_EXPORT_NAMESPACE, false);
                      }
                    }
                    break;
                }
              }
              break;
          }
        }
      }

      // With a false flag, catalogs missing the attribute get it back after all nodes are
      // rewritten.
      if (!removeDefaultSpatialCatalogNamespaceAtEnd)
      {
        AddDefaultSpatialCatalogNamespaceAtEnd(doc);
      }
      // The same flag is returned as the conversion result.
      return removeDefaultSpatialCatalogNamespaceAtEnd;
    }

    //-------------------------------
    //  Private Static Implementation
    //-------------------------------
    private static bool IsDefaultSpatialCatalogNamespaceMissing(XmlDocument doc)
    {
      // Returns on the first catalog without the attribute. For example, with two catalogs where
      // only the second lacks xmlns, the result is false.
      foreach (XmlNode catalog in doc.GetElementsByTagName("SpatialCatalog"))
      {
        if (catalog.Attributes["xmlns"] == null) //Looking for specific attribute name, not XML nameSpace
        {
          return false;
        }
      }
      return true;
    }

    private static void AddDefaultSpatialCatalogNamespaceAtEnd(XmlDocument doc)
    {
      foreach (XmlNode catalog in doc.GetElementsByTagName("SpatialCatalog"))
      {
        // Checking first means catalogs that already have the attribute are not given a second
        // one.
        if (catalog.Attributes["xmlns"] == null) //Looking for specific attribute name, not XML nameSpace
        {
          XmlAttribute att = doc.CreateAttribute("xmlns");
          att.Value = FIELD_IMPORT_EXPORT_NAMESPACE;
          catalog.Attributes.Append(att);
        }
      }
    }

    private static void ChangeNamespace(XmlNode node, bool removeDefaultSpatialCatalogNamespaceAtEnd)
    {
      if (!removeDefaultSpatialCatalogNamespaceAtEnd)
      {
        XmlConverter.ChangeNamespace(node, FIELD_IMPORT_EXPORT_NAMESPACE, false);
      }
      else
      {
        XmlConverter.ChangeNamespace(node, null, false);
      }
    }

    private static string RemoveDefaultNamespaceText(string entireDocumentText, object state)
    {
      bool removeDefaultSpatialCatalogNamespaceAtEnd = true;
      #region Check State
      // A null or non-bool state keeps the default of true, so the text is stripped.
      if (state is bool)
      {
        removeDefaultSpatialCatalogNamespaceAtEnd = (bool)state;
      }
      #endregion

      if (removeDefaultSpatialCatalogNamespaceAtEnd)
      {
        // Only this exact double-quoted attribute text is targeted.
        return XmlConverter.RemoveAllInstances(entireDocumentText, @"xmlns=""" + FIELD_IMPORT_EXPORT_NAMESPACE + @"""");
      }

      return entireDocumentText;
    }
  }
}
