/*
 * Reads client, farm, field and task names from a setup file's Setup element and checks its
 * operational values for commas. Static queries are built once from the setup prefix, and the
 * constructors register the setup file namespaces with RcdXpathUtil. IsValid stands in for a field
 * id check, since FieldID always throws.
 */
using System;
using System.IO;
using System.Xml.XPath;
using Models = RallaRia.EIC.Models.RCD.Writer;

namespace RallaRia.EIC.ModelsImpl.RCD.Xpath
{
  public class SetupXpathUtil : RcdXpathUtil
  {
    /// <summary>
    /// Must stay above the queries below, because static fields are initialized in text order.
    /// </summary>
    private static readonly string _setupLocationPrefix =
      string.Format("/{0}:SetupFile/{0}:Setup", Models.SetupFile.Prefix);

    private static readonly string _clientNameQuery =
      string.Format(@"{0}/{1}:Participant/{1}:Client/@name",
                    _setupLocationPrefix,
                    Models.SetupFile.Prefix);

    private static readonly string _farmNameQuery =
      string.Format(@"{0}/{1}:Farm/@name",
                    _setupLocationPrefix,
                    Models.SetupFile.Prefix);

    private static readonly string _fieldNameQuery =
      string.Format(@"{0}/{1}:Field/@name",
                    _setupLocationPrefix,
                    Models.SetupFile.Prefix);

    private static readonly string _taskNameQuery =
      string.Format(@"{0}/{1}:Task/@name",
                    _setupLocationPrefix,
                    Models.SetupFile.Prefix);

    /// <summary>
    /// The rep prefix is written literally, not taken from SetupFile.Prefix.
    /// </summary>
    private static readonly string _taskValuePath =
      string.Format(@"{0}/{1}:Task/{1}:Operation/{1}:OperationalValue/rep:VariableRepresentationValue/@value",
                    _setupLocationPrefix,
                    Models.SetupFile.Prefix);
    /// <summary>
    /// Job values sit one level deeper than task values, under JobTask.
    /// </summary>
    private static readonly string _jobValuePath =
      string.Format(@"{0}/{1}:Job/{1}:JobTask/{1}:Operation/{1}:OperationalValue/rep:VariableRepresentationValue/@value",
                    _setupLocationPrefix,
                    Models.SetupFile.Prefix);

    public SetupXpathUtil(string xml)
      : base(xml, Models.SetupFile.QualifiedNamespaces)
    {
    }

    public SetupXpathUtil(Stream stream)
      : this(stream, false)
    {
    }

    public SetupXpathUtil(Stream stream, bool resetStream)
      : base(stream, resetStream, Models.SetupFile.QualifiedNamespaces)
    {
    }

    public bool ContainsInvalidOperationalValues
    {
      get
      {
        // Short-circuits: job values are not read once a task value contains a comma.
        return ContainsInvalidOperationalValue(_taskValuePath) ||
               ContainsInvalidOperationalValue(_jobValuePath);
      }
    }

    public override string FieldID
    {
      // Callers must use IsValid rather than FieldID for setup files.
      get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A setup file has no field id, so it is valid when it names a client, a farm and a field.
    /// </summary>
    public override bool IsValid
    {
      get
      {
        return !string.IsNullOrEmpty(ClientName) &&
               !string.IsNullOrEmpty(FarmName) &&
               !string.IsNullOrEmpty(FieldName);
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

    /// <summary>
    /// Unlike the two catalog readers, this class also supplies the task name query.
    /// </summary>
    protected override string TaskNameQuery
    {
      get { return _taskNameQuery; }
    }

    /// <summary>
    /// Returns true at the first value containing a comma. Example: "12,5" returns true, while
    /// "12.5" or an empty value lets the scan go on; no nodes or no comma gives false.
    /// </summary>
    private bool ContainsInvalidOperationalValue(string xpathQuery)
    {
      XPathNodeIterator it = GetIterator(xpathQuery);
      while (it.MoveNext())
      {
        string value = it.Current.Value;
        if (!string.IsNullOrEmpty(value) && value.Contains(","))
        {
          return true;
        }
      }
      return false;
    }
  }
}
