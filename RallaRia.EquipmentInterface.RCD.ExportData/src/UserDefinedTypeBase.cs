/*
 * UserDefinedTypeBase passes construction and XML reading and writing straight through to
 * StateNamedEntityReplication. UserDefinedTypeInstance adds a link to its parent UserDefinedType
 * and an optional integer reference id, with -1 meaning that no id is set. It wraps the base
 * output in a UserDefinedTypeInstance element in the Setup namespace and writes refID only when an
 * id is set. On reading, it loads the base data and then refID if that attribute is present.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  #region Using Directives

  using System;
  using System.Xml;
  using System.Xml.XPath;
  using System.Globalization;

  using Utilities;

  using RallaRia.EquipmentInterface.RCD.Common;

  #endregion
	
  public class UserDefinedTypeBase : StateNamedEntityReplication, ICustomSerializable
  {
    public UserDefinedTypeBase()
    {
    }

    public UserDefinedTypeBase(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active) 
      : base(name, erid, lastModified, sourceNode, active)
    {
    }

    public UserDefinedTypeBase(string name, DateTime lastModified, Guid sourceNode, bool active) 
      : base(name, lastModified, sourceNode, active)
    {
    }

    #region ICustomSerializable Methods

    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      base.Serialize(xmlWriter, versionInfo);
    }

    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
    }

    #endregion
  }
	
  /// <summary>
  /// Because ICustomSerializable is listed again, calls made through that interface reach this
  /// class's Serialize and DeSerialize rather than the base class's.
  /// </summary>
  public class UserDefinedTypeInstance : UserDefinedTypeBase, ICustomSerializable
  {
    private UserDefinedType _schemaParent;
    /// <summary>
    /// -1 marks that no reference id is set; Serialize omits the refID attribute for it.
    /// </summary>
    private int _referenceId = -1;

    #region Constructors

    public UserDefinedTypeInstance()
    {
    }
    
    public UserDefinedTypeInstance(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, int referenceId) 
      : base(name, erid, lastModified, sourceNode, active)
    {
      ReferenceId = referenceId;
    }
    
    public UserDefinedTypeInstance(string name, DateTime lastModified, Guid sourceNode, bool active, int referenceId) 
      : base(name, lastModified, sourceNode, active)
    {
      ReferenceId = referenceId;
    }

    #endregion

    #region Properties

    #region SchemaParent

    public UserDefinedType SchemaParent
    {
      get
      {
        return this._schemaParent;
      }
      set
      {
        // Null values are audited under the name "UserDefinedType".
        ParamUtils.AuditObjectNull("UserDefinedType", value);
        this._schemaParent = value;
      }
    }

    #endregion


    public int ReferenceId
    {
      get { return _referenceId; }
      set { _referenceId = value; }
    }
    

    #endregion Properties

    #region ICustomSerializable Methods

    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      xmlWriter.WriteStartElement("UserDefinedTypeInstance", "urn:schemas-rallaria-com:RCD:Setup");

      base.Serialize(xmlWriter, versionInfo);

      // Written with invariant formatting, so the number carries no culture-specific characters.
      if (_referenceId != -1)
        RcdSerialize.WriteAttribute(xmlWriter, "refID", _referenceId.ToString(CultureInfo.InvariantCulture.NumberFormat));

      xmlWriter.WriteEndElement();
    }

    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);

      string refId = xpathNavigator.GetAttribute("refID", string.Empty);
      // An absent attribute keeps the current id, which is -1 on a new instance; non-numeric text
      // makes Convert.ToInt32 throw FormatException.
      if (refId != string.Empty)
        _referenceId = Convert.ToInt32(refId);
    }



    #endregion
  }
}
