/*
 * Supplies RcdXpathUtil with XPath queries for the field reference and for the client, farm and
 * field names under a spatial catalog's Setup element. Each query is built once, at type
 * initialization, from SpatialCatalog5.Namespace and SetupFile.Prefix. Every constructor passes
 * SpatialCatalog5.QualifiedNamespaces to the base so those prefixes resolve. The base uses the
 * overridden name query properties, while FieldID is computed here directly.
 */
using System.IO;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
  /// <summary>
  /// Same query shape as FieldABCurveXpathUtil, but bound to the SpatialCatalog5 namespace.
  /// </summary>
  public class WaterManagementXpathUtil : RcdXpathUtil
  {
    private static readonly string _fieldIDQuery =
      string.Format(@"{0}:SpatialCatalog/SpatialItems/@eridFieldRef",
                    SpatialCatalog5.Namespace);

    /// <summary>
    /// Static fields initialize in declaration order, so this must stay above the queries that
    /// format it in; moved below them, they would see null.
    /// </summary>
    private static readonly string _setupLocationPrefix =
      string.Format("/{0}:SpatialCatalog/Setup",
                    SpatialCatalog5.Namespace);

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
    /// TaskNameQuery is not overridden, so this field is not used.
    /// </summary>
    private static readonly string _taskNameQuery =
      string.Format(@"{0}/{1}:Task/@name",
                    _setupLocationPrefix,
                    SetupFile.Prefix);

    public WaterManagementXpathUtil(string xml)
      : base(xml, SpatialCatalog5.QualifiedNamespaces)
    {
    }

    /// <summary>
    /// Leaves resetStream false by chaining to the overload below.
    /// </summary>
    public WaterManagementXpathUtil(Stream stream)
      : this(stream, false)
    {
    }

    public WaterManagementXpathUtil(Stream stream, bool resetStream)
      : base(stream, resetStream, SpatialCatalog5.QualifiedNamespaces)
    {
    }

    public override string FieldID
    {
      get
      {
        // Runs the field reference query through the base GetFirstName, then returns the value
        // after ModelUtil.RemoveGuidBraces.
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
