using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [XmlInclude(typeof (EntityDefinedNamedStateType))]
  [TypeConverter(typeof (ExpandableObjectWithoutDisplayConverter))]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public abstract class EntityDefinedNamedType : EntityDefinedType, INamedEntity<int>, IRcdEntityProcessor
  {
    private LicensedFeatures _licensedFeatures;
    private bool _cachedVariablesInitialized;

    [XmlAttribute]
    public string name;

    /// <summary>
    /// Do not ever use this constructor.  It is used by the XMLSerializer as required by the .NET framework.
    /// </summary>
    protected EntityDefinedNamedType() : this(-1, Guid.Empty, LicensedFeatures.CreateDefaultFeatureSet())
    {
    }

    private Guid _hostID = Guid.Empty;

    protected EntityDefinedNamedType(int identifier, Guid hostID, LicensedFeatures licensedFeatures)
    {
      id = identifier;
      sourceNode = ModelUtil.ConvertGuid(hostID);
      _licensedFeatures = licensedFeatures;
      InitCachedVariables();
      SignalChange();
    }


    #region INamedEntity<int> Members

    [XmlIgnore]
    public int ID
    {
      get { return id; }
      set
      {
        if (value < 0)
        {
          throw new ArgumentOutOfRangeException("ID");
        }
        id = value;
        SignalChange();
      }
    }

    #endregion

    [DisplayName("Host ID")]
    [XmlIgnore()]
    public Guid HostID
    {
      get
      {
        if (!_cachedVariablesInitialized)
        {
          InitCachedVariables();
        }
        return _hostID;
      }
      set
      {
        _hostID = value;
        sourceNode = ModelUtil.ConvertGuid(value);
      }
    }

    [XmlIgnore()]
    [DisplayName("Last Modified")]
    public DateTime LastModified
    {
      get { return lastModified; }
      set
      {
        lastModified = value;
        SignalChange();
      }
    }

    [XmlIgnore()]
    public string Name
    {
      get { return name; }
      set
      {
        ModelUtil.VerifyName(value);
        name = value;
        SignalChange();
      }
    }

    ///<summary>
    ///  The licensed features for this entity.
    ///</summary>
    [TypeConverter(typeof (ExpandableObjectWithoutDisplayConverter))]
    [XmlIgnore]
    [Browsable(false)]
    public LicensedFeatures LicensedFeatures
    {
      get { return _licensedFeatures; }
      internal set { _licensedFeatures = value; }
    }

    #region IRcdEntityProcessor Members

    public virtual void SetReferences(ISetup setup)
    {
      SetReferences();
    }

    public virtual void SetReferences()
    {
      InitCachedVariables();
    }

    public virtual bool ValidateReferences(ICollection<string> errors)
    {
      return true;
    }

    #endregion

    protected void SignalChange()
    {
      lastModified = DateTime.Now;
    }

    private void InitCachedVariables()
    {
      _hostID = (!String.IsNullOrEmpty(sourceNode) ? new Guid(sourceNode) : Guid.Empty);
      _cachedVariablesInitialized = true;
    }
  }
}
