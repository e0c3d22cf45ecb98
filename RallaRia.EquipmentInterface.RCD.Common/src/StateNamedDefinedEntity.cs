using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Summary description for StateNamedDefinedEntity.
	/// </summary>
	public class StateNamedDefinedEntity : NamedDefinedEntity, ICustomSerializable, IValidate
	{
    //- data members
    // ==================================================
    private bool _active = true;
    // ==================================================

    //- contructors
    // ==================================================
    public StateNamedDefinedEntity():base()
    {
      // empty constructor for serialization
    }

    //-----------------------------------------------------------
    public StateNamedDefinedEntity(string name, bool active)
      : base(name)
    {
       // The name is set before Active, because the base constructor runs first.
       Active = active;
    }

    //-----------------------------------------------------------
    public StateNamedDefinedEntity(int id, string name, bool active)
      : base(id, name)
    {
      Active = active;
    }

    //-----------------------------------------------------------
    public StateNamedDefinedEntity(int id, DateTime lastModified, Guid sourceNode, string name, bool active)
      : base(id, lastModified, sourceNode, name)
    {
      Active = active;
    }
    // ==================================================

    //- properties
    // ==================================================
    public bool Active
    {
      get
      {
        return _active;
      }

      set
      {
        _active = value;
      }
    }
    // ==================================================

    //- member functions
    // ==================================================
    /// <summary>
    /// Serialize this object and write it to an xml fragment that complies with the xml schema definition 
    /// for the 'StateNamedDefinedEntity' type.
    /// </summary>
    /// <param name="xmlWriter">Where to write the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      base.Serialize(xmlWriter, versionInfo);
      // This writes "true" or "false", the lowercase form that XmlConvert.ToBoolean parses back.
      RcdSerialize.WriteAttribute(xmlWriter, "active", _active.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
    }

    /// <summary>
    /// DeSerialize this object with the contents of the xml fragment that complies with the xml schema definition 
    /// for the 'StateNamedDefinedEntity' type.
    /// </summary>
    /// <param name="xpathNavigator">Where to read the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
      
      string activeStr = xpathNavigator.GetAttribute("active", string.Empty);

      // If the attribute is missing, Active keeps its default of true.
      if (!string.IsNullOrEmpty(activeStr))
      {
        Active = System.Xml.XmlConvert.ToBoolean(activeStr);
      }
    }

    //-----------------------------------------------------------
    /// <summary>
    /// verifies that this object is valid.
    /// </summary>
    /// <returns>An ArrayList of ValidationMessages; which if empty, means it is a valid object.</returns>
    public new ArrayList Validate()
    {
      ArrayList messageList = new ArrayList();

      base.Validate(messageList);
   
      // Active adds no validation rule of its own, so only the base messages are returned.
      return messageList;
    }

    /// <summary>
    /// verifies that this object is valid and adds the reason whey it is not valid to an ArrayList of ValidationMessages.
    /// </summary>
    /// <param name="validationMessages">An ArrayList of ValidationMessages (object messages); which if empty, means it is a valid object.</param>
    public new void Validate(ArrayList validationMessages)
    {
      validationMessages.AddRange(Validate());
    }

  }
}
