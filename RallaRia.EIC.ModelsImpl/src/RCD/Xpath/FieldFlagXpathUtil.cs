/*
 * Supplies SpatialCatalog4 XPath queries to RcdXpathUtil. The constructors pass the XML or stream
 * with the SpatialCatalog4 namespaces, and the overridden properties return static query strings
 * built once when the type is initialized. Client, farm and field names come from the Setup
 * section under the catalog root, and FieldID normalizes the first eridFieldRef through
 * ModelUtil.GetFieldID.
 */
using System.IO;

namespace RallaRia.EIC.ModelsImpl.RCD.Xpath
{
  public class FieldFlagXpathUtil : RcdXpathUtil
  {
    private static readonly string _fieldIDQuery =
      string.Format(@"/{0}:SpatialCatalog/{0}:SpatialItems/@eridFieldRef",
                    SpatialCatalog4.Namespace);

    /// <summary>
    /// Static initializers run in text order, so this prefix must stay above the queries that
    /// format it in; moved below, they would be built while it is still null.
    /// </summary>
    private static readonly string _setupLocationPrefix =
      string.Format("/{0}:SpatialCatalog/{0}:Setup",
                    SpatialCatalog4.Namespace);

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

    public FieldFlagXpathUtil(string xml)
      : base(xml, SpatialCatalog4.QualifiedNamespaces)
    {
    }

    public FieldFlagXpathUtil(Stream stream)
      : this(stream, false)
    {
    }

    public FieldFlagXpathUtil(Stream stream, bool resetStream)
      : base(stream, resetStream, SpatialCatalog4.QualifiedNamespaces)
    {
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
