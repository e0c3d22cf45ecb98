using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Summary description for NamedEntityReplication.
	/// </summary>
	public class NamedEntityReplication : EntityReplication, ICustomSerializable, IValidate 
	{
    //- data members
    // ==================================================
   
    private string _name = string.Empty;
    /// <summary>
    /// Names longer than 64 characters are rejected by the setter, and Validate also reports them.
    /// </summary>
    private const uint _maxLen = 64;
    // ==================================================
		
    //- contructors
    // ==================================================
		public NamedEntityReplication()
		{
      // empty constructor for serialization
		}

    //-----------------------------------------------------------
    public NamedEntityReplication(string name, DateTime lastModified, Guid sourceNode)
      : base(lastModified, sourceNode)
    {
      Name = name;
    }

    //-----------------------------------------------------------
    public NamedEntityReplication(string name, Guid erid, DateTime lastModified, Guid sourceNode)
      : base(erid, lastModified, sourceNode)
    {
      Name = name;
    }
    // ==================================================

    //- properties
    // ==================================================
    public string Name
    {
      get 
      {
        return _name;
      }

      set
      {
        //- parameter verification
        // ==================================================
          ParamUtils.AuditStringEmpty("Name", value);
          // The checks run on the raw value, before MakeValidName changes it.
          ParamUtils.AuditStringMaxLength("Name", value, _maxLen);
        // ==================================================
        
        // ..but, make the name valid
        _name = StringValidation.MakeValidName(value); 
      }
    }
    // ==================================================
		
    //- member functions
    // ==================================================
    /// <summary>
    /// Serialize this object and write it to an xml fragment that complies with the xml schema definition 
    /// for the 'NamedEntityReplication' type.
    /// </summary>
    /// <param name="xmlWriter">Where to write the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      base.Serialize(xmlWriter, versionInfo);
      // An empty name writes no attribute; reading that back makes the Name setter reject it.
      RcdSerialize.WriteAttribute(xmlWriter, "name", _name);
    }

    /// <summary>
    /// DeSerialize this object with the contents of the xml fragment that complies with the xml schema definition 
    /// for the 'NamedEntityReplication' type.
    /// </summary>
    /// <param name="xpathNavigator">Where to read the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
      // A missing attribute arrives as string.Empty, and the setter's empty check then fails
      // deserialization.
      Name = xpathNavigator.GetAttribute("name", string.Empty);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// verifies that this object is valid.
    /// </summary>
    /// <returns>An ArrayList of ValidationMessages; which if empty, means it is a valid object.</returns>
    public ArrayList Validate()
    {
      ArrayList messageList = new ArrayList();

      string objectType = GetType().Name;
      string assemblyType = GetType().AssemblyQualifiedName;

      // Base messages come first in the list, ahead of this class's name checks.
      base.Validate(messageList);

      // An ignore-case comparison with the empty string is just an emptiness test.
      if (string.Compare(Name, String.Empty, true, CultureInfo.InvariantCulture) == 0)
      {
        messageList.Add(new ValidationMessage(Severity.Fatal, objectType, assemblyType, Strings.nameProperty));
      }

      if (Name.Length > _maxLen)
      {
        messageList.Add(new ValidationMessage(Severity.Warning, objectType, assemblyType, Strings.lengthProperty));
      }
      return messageList;
    }

    /// <summary>
    /// verifies that this object is valid and adds the reason whey it is not valid to an ArrayList of ValidationMessages.
    /// </summary>
    /// <param name="validationMessages">An ArrayList of ValidationMessages (object messages); which if empty, means it is a valid object.</param>
    public void Validate(ArrayList validationMessages)
    {
      validationMessages.AddRange(Validate());
    }
  }
}
