using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{   
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:LogFile", AnonymousType=true)]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
  public class RCDLogFileRCDLogHeader : ITargetStreamProcessor
  {     
    [System.Xml.Serialization.XmlElementAttribute("FileSchemaVersion")]
    public FileSchemaContentVersionInfoType _FileSchemaVersion;
    
    [System.Xml.Serialization.XmlElementAttribute("SourceApp")]
    public SourceAppVersionInfoType _SourceApp;
    
    [System.Xml.Serialization.XmlElementAttribute("FieldRef")]
    public EntityReplicationRefType _FieldRef;
    
    [System.Xml.Serialization.XmlElementAttribute("TaskRef")]
    public EntityReplicationRefType _TaskRef;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DisplayName("File Schema Version")] 
    public RallaRia.EIC.Models.RCD.IFileSchemaVersion FileSchemaVersion
    {
      get
      {
        return this._FileSchemaVersion;
      }
    }
    
    [System.ComponentModel.DisplayName("Host Application Version")] 
    [System.ComponentModel.TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public RallaRia.EIC.Models.RCD.ISourceAppVersionInfo SourceAppVersion
    {
      get
      {
        return this._SourceApp;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Field ID")] 
    public System.Guid FieldID
    {
      get
      {
        if (this._FieldRef == null) 
				{
					return Guid.Empty;
				}
        return new Guid(this._FieldRef.eridRef);
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Task ID")] 
    public System.Guid TaskID
    {
      get
      {
				if (this._TaskRef == null) 
				{
					return Guid.Empty;
				}
				return new Guid(this._TaskRef.eridRef);
      }
    }

    public void SetReferences()
    {
    }

    public bool ValidateReferences(ICollection<string> errors)
    {
      return true;
    }
  }
  
#if OLDER_COPY // older copy of DataModels/…/Common ProductMixComponentType; kept out of the build
  [Serializable()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class ProductMixComponentType
  {     
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cropInputComponentRef;
  }
#endif
}
