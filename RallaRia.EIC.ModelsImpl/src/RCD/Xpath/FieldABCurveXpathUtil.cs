/*
 * Builds XPath queries that read a spatial catalog document's field reference and its client, farm
 * and field names, and hands them to the RcdXpathUtil base. Every query string is built once, when
 * the type is initialized, from SpatialCatalog2.Namespace and SetupFile.Prefix. Each constructor
 * gives the base the XML text or a stream together with SpatialCatalog2.QualifiedNamespaces, so
 * the prefixes in these queries can be resolved. The base reads the client, farm and field name
 * queries through the overridden properties, while FieldID runs its own query here.
 */
using System.IO;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
  /// <summary>
  /// In this catalog version SpatialItems and Setup carry no namespace prefix, unlike
  /// FieldFlagXpathUtil's queries.
  /// </summary>
  public class FieldABCurveXpathUtil : RcdXpathUtil
  {
    private static readonly string _fieldIDQuery =
      string.Format(@"{0}:SpatialCatalog/SpatialItems/@eridFieldRef",
                    SpatialCatalog2.Namespace);

    /// <summary>
    /// The Setup queries below embed this prefix. Static initializers run in textual order, so it
    /// must stay declared above them; otherwise they would be formatted with a null prefix.
    /// </summary>
    private static readonly string _setupLocationPrefix =
      string.Format("/{0}:SpatialCatalog/Setup",
                    SpatialCatalog2.Namespace);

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

    /// <summary>
    /// TaskNameQuery is not overridden here, so this field is unused and the base query applies.
    /// </summary>
    private static readonly string _taskNameQuery =
      string.Format(@"{0}/{1}:Task/@name",
                    _setupLocationPrefix,
                    SetupFile.Prefix);

    public FieldABCurveXpathUtil(string xml)
      : base(xml, SpatialCatalog2.QualifiedNamespaces)
    {
    }

    /// <summary>
    /// Defaults resetStream to false and delegates to the two-argument overload.
    /// </summary>
    public FieldABCurveXpathUtil(Stream stream)
      : this(stream, false)
    {
    }

    public FieldABCurveXpathUtil(Stream stream, bool resetStream)
      : base(stream, resetStream, SpatialCatalog2.QualifiedNamespaces)
    {
    }

    public override string FieldID
    {
      get
      {
        // GetFirstName from the base evaluates the field reference query, and its result is passed
        // through ModelUtil.RemoveGuidBraces before it is returned.
        string fieldID = GetFirstName(_fieldIDQuery);
        return ModelUtil.RemoveGuidBraces(fieldID);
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
