using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Summary description for NamedDefinedEntity.
	/// </summary>
  public class NamedDefinedEntity : DefinedEntity, ICustomSerializable, IValidate 
  {
    //- data members
    // ==================================================
    private string _name = string.Empty;
    /// <summary>
    /// This limit is enforced by the setter and reported again by Validate.
    /// </summary>
    private const uint _maxLen = 64;
    // ==================================================
        
    //- contructors
    // ==================================================
    public NamedDefinedEntity()
    {
      // empty constructor for serialization
    }

    //--------------------------------------------------
    // note: this constructor not commented because it can be 
    //    confused with the one that sets the name and lastmodified date.
    public NamedDefinedEntity(string name)
    {
      // There is no base call, so the DefinedEntity parameterless constructor runs and the id
      // stays at its default.
      Name = name;
    }
    //-----------------------------------------------------------
    public NamedDefinedEntity(int id, string name)
    : base(id)
      {
        Name = name;
      }

      //-----------------------------------------------------------
      public NamedDefinedEntity(int id, DateTime lastModified, Guid sourceNode, string name)
        : base(id, lastModified, sourceNode)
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
    /// for the 'NamedDefinedEntity' type.
    /// </summary>
    /// <param name="xmlWriter">Where to write the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      base.Serialize(xmlWriter, versionInfo);
      // An empty name writes nothing, and deserializing that element then fails in the Name
      // setter.
      RcdSerialize.WriteAttribute(xmlWriter, "name", _name.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// DeSerialize this object with the contents of the xml fragment that complies with the xml schema definition 
    /// for the 'NamedDefinedEntity' type.
    /// </summary>
    /// <param name="xpathNavigator">Where to read the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
      // An absent name comes back as string.Empty and the setter's audit rejects it.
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

      base.Validate(messageList);

      if (string.Compare(Name, String.Empty, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
      {
        // An empty Name is reported as fatal, since the schema requires the name.
        messageList.Add(new ValidationMessage(Severity.Fatal, objectType, assemblyType, "The Name property has not been properly set and it is required by the schema."));
      }

      // The length check measures the stored name, which is the value after MakeValidName.
      if (Name.Length > _maxLen)
      {
        messageList.Add(new ValidationMessage(Severity.Warning, objectType, assemblyType, "The length of the Name property is greater than the allowable sixty four characters."));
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
