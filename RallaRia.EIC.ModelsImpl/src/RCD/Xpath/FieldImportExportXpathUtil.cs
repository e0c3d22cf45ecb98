/*
 * Supplies SpatialCatalog7 XPath queries to RcdXpathUtil in the same way as the SpatialCatalog4
 * reader, and adds a text check for a headland offset marker.
 */
using System.IO;

namespace RallaRia.EIC.ModelsImpl.RCD.Xpath
{
  public class FieldImportExportXpathUtil : RcdXpathUtil
  {
    /// <summary>
    /// Only SpatialCatalog is prefixed here, and the path starts without a slash; in XPath 1.0 the
    /// unprefixed SpatialItems and Setup steps match only elements in no namespace.
    /// </summary>
    private static readonly string _fieldIDQuery =
      string.Format(@"{0}:SpatialCatalog/SpatialItems/@eridFieldRef",
                    SpatialCatalog7.Namespace);

    private static readonly string _setupLocationPrefix =
      string.Format("/{0}:SpatialCatalog/Setup",
                    SpatialCatalog7.Namespace);

    private static readonly string _clientNameQuery =
      string.Format(@"{0}/{1}:Participant/{1}:Client/@name",
                    _setupLocationPrefix,
                    SetupFile.Prefix);

    private static readonly string _farmNameQuery =
      string.Format(@"{0}/{1}:Farm/@name",
                    _setupLocationPrefix,
                    SetupFile.Prefix);

    private static readonly string _fieldNameQuery =
      string.Format(@"{0}/{1}:Field/@name",
                    _setupLocationPrefix,
                    SetupFile.Prefix);

    private static readonly string _taskNameQuery =
      string.Format(@"{0}/{1}:Task/@name",
                    _setupLocationPrefix,
                    SetupFile.Prefix);

    public FieldImportExportXpathUtil(string xml)
      : base(xml, SpatialCatalog7.QualifiedNamespaces)
    {
    }

    public FieldImportExportXpathUtil(Stream stream)
      : this(stream, false)
    {
    }

    public FieldImportExportXpathUtil(Stream stream, bool resetStream)
      : base(stream, resetStream, SpatialCatalog7.QualifiedNamespaces)
    {
    }

    /// <summary>
    /// A plain substring search over the navigator's InnerXml, so the text counts wherever it
    /// appears, in a name, an attribute or a value, and the XML string is rebuilt on each read.
    /// </summary>
    public bool ContainsExteriorHeadlandOffset
    {
      get { return Navigator.InnerXml.Contains("vrHeadlandOffset"); }
    }

    public override string FieldID
    {
      get
      {
        string fieldID = GetFirstName(_fieldIDQuery);
        return ModelUtil.GetFieldID(fieldID);
      }
    }

    protected override string ClientNameQuery
    {
      get { return _clientNameQuery; }
    }

    protected override string FarmNameQuery
    {
      get { return _farmNameQuery; }
    }

    protected override string FieldNameQuery
    {
      get { return _fieldNameQuery; }
    }
  }
}
