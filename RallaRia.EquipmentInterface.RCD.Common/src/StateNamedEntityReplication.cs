using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Summary description for StateNamedEntityReplication.
	/// </summary>
	public class StateNamedEntityReplication : NamedEntityReplication, ICustomSerializable, IValidate 
	{
    //- data members
    // ==================================================
    private bool _active = true;
    // ==================================================
		
    //- contructors
    // ==================================================
		public StateNamedEntityReplication():base()
		{
      // empty constructor for serialization
		}

    //-----------------------------------------------------------
    public StateNamedEntityReplication(bool active) : this()
    {
      // Chains to the parameterless constructor, so Name stays empty and no identifiers are set.
      Active = active;
    }

    //-----------------------------------------------------------
    public StateNamedEntityReplication(string name, DateTime lastModified, Guid sourceNode, bool active)
      : base(name, lastModified, sourceNode)
    {
      Active = active;
    }

    //-----------------------------------------------------------
    public StateNamedEntityReplication(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active)
      : base(name, erid, lastModified, sourceNode)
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
    /// for the 'StateNamedEntityReplication' type.
    /// </summary>
    /// <param name="xmlWriter">Where to write the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      base.Serialize(xmlWriter, versionInfo);
      // Boolean.ToString gives "True" or "False"; lowering it yields "true" or "false", the only
      // casing XmlConvert.ToBoolean accepts apart from "1" and "0".
      RcdSerialize.WriteAttribute(xmlWriter, "active", _active.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
    }

    /// <summary>
    /// DeSerialize this object with the contents of the xml fragment that complies with the xml schema definition 
    /// for the 'StateNamedEntityReplication' type.
    /// </summary>
    /// <param name="xpathNavigator">Where to read the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
      
      string activeStr = xpathNavigator.GetAttribute("active", string.Empty);

      // An absent attribute leaves Active at its current value, which is true for a newly
      // constructed object.
      if (!string.IsNullOrEmpty(activeStr))
      {
        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" and throws on anything else.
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
      // no special validation needed for NamedEntityReplication 
      // base class does validatation

      base.Validate(messageList);
      // Only the base class messages are returned; Active adds no rule of its own.
      return messageList;
    }

    /// <summary>
    /// verifies that this object is valid and adds the reason whey it is not valid to an ArrayList of ValidationMessages.
    /// </summary>
    /// <param name="validationMessages">An ArrayList of ValidationMessages (object messages); which if empty, means it is a valid object.</param>
    public new void Validate(ArrayList validationMessages)
    {
      validationMessages.AddRange( Validate() );
    }
  }
}
